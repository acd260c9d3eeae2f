/*
 * Holds a fixed set of lowercase, human-readable labels, each naming a screen, feed or control in
 * the app where navigation can start. Code that reports or compares navigation sources can use
 * these strings instead of inline text, so each place gets the same wording wherever the field is
 * used. The class has no methods and no state beyond these strings.
 */
namespace RenvaRex.Core.Utilities.Marketing
{
    public static class NavigationSources
    {
        public static string PLUS_MENU = "plus menu";
        /// <summary>
        /// Many labels use a "screen - element" pattern: the text before the dash names the screen
        /// and the text after names the element on it, so this one is the show-off-gear item within
        /// the feed.
        /// </summary>
        public static string SHOW_OFF_GEAR = "feed - show off gear";
        public static string DEEP_LINKING = "deep linking";
        public static string PHOTO_SHARE = "photo share";
        public static string POST_SHARE = "post share";
        /// <summary>
        /// Empty-message labels name the prompt shown when a list has no items, and they differ
        /// from the label of the list itself.
        /// </summary>
        public static string CATCH_INTEL_EMPTY_MESSAGE = "catch intel - empty message";
        public static string FISH_SPECIES_NO_TOP_GEAR_EMPTY_MESSAGE = "fish species details - no top gear empty message";
        public static string ANGLER_PROFILE_PLUS_BUTTON = "angler profile - plus button";
        public static string ANGLER_PROFILE_FEED_EMPTY_MESSAGE = "angler profile - feed empty message";
        public static string ANGLER_PROFILE_POST_GALLERY_EMPTY_MESSAGE = "angler profile - post gallery empty message";
        /// <summary>
        /// The constant names say BUSINESS_PAGE but the text says "page details", so any string
        /// comparison matches the text, not the name.
        /// </summary>
        public static string BUSINESS_PAGE_DETAILS_MENU = "page details - menu";
        public static string BUSINESS_PAGE_DETAILS_PLUS_BUTTON = "page details - plus button";
        public static string GROUP_DETAILS_MENU = "group details - menu";
        public static string GROUP_DETAILS_PLUS_BUTTON = "group details - plus button";
        public static string GROUP_DETAILS_FEED_EMPTY_MESSAGE = "group details - feed empty message";
        public static string WAYPOINT_DETAILS = "waypoint details";
        public static string WATERS_WITH_RECORDS = "records - waters with records";
        public static string ANGLER_FOLLOWING_WATERS = "angler profile - following waters";
        public static string NEARBY_WATERS = "nearby waters";
        public static string WATERS_OF_FISH_SPECIES = "fish species details - waters";
        public static string ACCESS_POINT_DETAILS = "access point details";
        public static string UNDERWATER_STRUCTURE_DETAILS = "underwater structure details";
        public static string ANGLER_PROFILE_BIO_TEXT = "angler profile - bio text";
        /// <summary>
        /// The text starts with "water details" even though the constant name does not mention it.
        /// </summary>
        public static string NEARBY_WATERS_OF_WATER = "water details - nearby waters";
        public static string FISHING_INTEL_WATERS = "fishing intel - waters";
        public static string ANGLER_INTEL_WATERS = "angler intel - waters";
        public static string WATER_INTEL_WATERS = "water intel - waters";
        public static string BUSINESS_PAGE_DETAILS_DESCRIPTION = "page details - description";
        public static string FAVORITES_WATERS = "favorites - waters";
        public static string SEARCH_RESULTS = "search results";
        public static string GROUP_DETAILS_DESCRIPTION = "group details - description";
        public static string MAP_CAROUSEL = "map - carousel";
        public static string MAP_DISCOVERY = "map - discovery";
        public static string MAP_ENTITY = "map - entity";
        public static string RECORD_DETAIL = "records - record detail";
        public static string CATCH_DETAILS = "catch details";
        public static string GENERIC_POST_DETAILS = "generic post details";
        public static string REPORT_DETAILS = "report details";
        public static string FISHING_SPOT_DETAILS = "fishing spot details";
        /// <summary>
        /// The page, group and angler feeds further down also use the "feed - " prefix, unlike
        /// other labels for those screens.
        /// </summary>
        public static string FEED_GLOBAL = "feed - global";
        public static string FEED_LOCAL = "feed - local";
        public static string FEED_FOLLOWING = "feed - following";
        public static string BUSINESS_PAGE_DETAILS_FEED = "feed - page";
        public static string GROUP_DETAILS_FEED = "feed - group";
        public static string ANGLER_PROFILE_FEED = "feed - angler";
        public static string FORECAST = "forecast";
        public static string COMMENTS_LIST = "comments list";
        /// <summary>
        /// Unlike every other label, this one names no screen or element.
        /// </summary>
        public static string UNKNOWN = "unknown";
    }
}
