/*
 * Declares the values stored on the device as read-write properties, grouped into account, fishing
 * region, app state and recently used lists. It also gives raw string and long access by key. The
 * nullable dates and the nullable purchase flag keep an unset state that is distinct from a value,
 * which the plain bool flags cannot do.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.Home.Feed.Components;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Values kept on the device between runs: the signed-in user and tokens, settings, one-time
    /// hints and recently used items. Implemented by the platform.
    /// </summary>
    public interface IPreferences
    {
        #region Account

        /// <summary>
        /// AccessToken, its expiry date and RefreshToken are separate properties with nothing tying
        /// them together, so code that replaces one should replace the others as well.
        /// </summary>
        string AccessToken { get; set; }

        /// <summary>
        /// Nullable and in UTC, as the name states, so compare it with DateTime.UtcNow rather than
        /// local time.
        /// </summary>
        DateTime? AccessTokenExpirationUtcDate { get; set; }

        string RefreshToken { get; set; }

        string DeviceInstallationId { get; set; }

        string PushNotificationToken { get; set; }

        /// <summary>
        /// UserId, together with the name, email and profile fields, describes the signed-in user.
        /// Each is a separate setter, so clearing the account means setting each one.
        /// </summary>
        string UserId { get; set; }

        string UserName { get; set; }

        string Email { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }

        Media ProfileMedia { get; set; }

        bool IsAccountVerified { get; set; }

        DateTime? RegistrationDate { get; set; }

        DateTime? FirstAppOpenDate { get; set; }

        bool CanUploadVideo { get; set; }

        /// <summary>
        /// Lists and settings objects are stored as whole values through their setters.
        /// </summary>
        IList<FAPageSummary> FAPages { get; set; }

        IPreferencesModel UserPreferences { get; set; }

        #endregion

        #region Fishing region

        FishingRegionModel FishingRegion { get; set; }

        /// <summary>
        /// True once a fishing region is stored.
        /// </summary>
        bool IsRegionSet { get; }

        float LocalFeedRadius { get; set; }

        /// <summary>
        /// IsFreshWaterAngler and IsSaltWaterAngler are separate flags from IncludeFreshWater and
        /// IncludeSaltWater, so one pair can change without the other.
        /// </summary>
        bool IsFreshWaterAngler { get; set; }

        bool IsSaltWaterAngler { get; set; }

        bool IncludeFreshWater { get; set; }

        bool IncludeSaltWater { get; set; }

        bool OnlyGamefish { get; set; }

        #endregion

        #region App state

        FeedsType LastOpenFeed { get; set; }

        FeedVipUnlockedSettings FeedVipUnlockedSettings { get; set; }

        MapDataSettings MapSettings { get; set; }

        MapModesSettings MapModesSettings { get; set; }

        IList<MapLayerType> UsedMapLayers { get; set; }

        IList<MapType> UsedMapTypes { get; set; }

        AuthorizationStatus LastLocationServicesStatus { get; set; }

        DateTime? LastRequestForLocationAuthorization { get; set; }

        /// <summary>
        /// A nullable bool, so null, true and false are three distinct stored states.
        /// </summary>
        bool? IsPurchaseSupported { get; set; }

        bool LogPendingPurchases { get; set; }

        bool IsMapDiagnosticsActive { get; set; }

        bool NotificationPopUpShown { get; set; }

        bool HasCompletedOnboarding { get; set; }

        bool HasAskedForContactsPermissions { get; set; }

        bool HasDeniedFacebookPermissions { get; set; }

        /// <summary>
        /// Reset at every app start.
        /// </summary>
        bool HasShownAnyGlobalCommunicationInThisSession { get; set; }

        bool HasShownMapManageQuickActionsTooltip { get; set; }

        bool HasShownMapModesTooltip { get; set; }

        bool IsFirstMapMode { get; set; }

        bool IsFirstTimeInMyGroupAbout { get; set; }

        bool IsFirstTimeLocalIntelFilterByMonth { get; set; }

        bool IsFirstTimeLocalIntelFilterEvenMore { get; set; }

        bool IsFirstTimeLocalIntelHowItsCaught { get; set; }

        bool IsFirstTimeLocalIntelSelectSpecies { get; set; }

        #endregion

        #region Recently used

        /// <summary>
        /// The recently used species, waters, gear and users share RecentlyUsedEntity, while the
        /// two search histories are typed by what was searched.
        /// </summary>
        IList<RecentlyUsedEntity> RecentlyUsedFishSpecies { get; set; }

        IList<RecentlyUsedEntity> RecentlyUsedBodiesOfWater { get; set; }

        IList<RecentlyUsedEntity> RecentlyUsedTackleGear { get; set; }

        IList<RecentlyUsedEntity> RecentlyUsedUsers { get; set; }

        IList<RecentlyUsedSearch<MapSearchModel>> RecentlyUsedMapSearch { get; set; }

        IList<RecentlyUsedSearch<GearSummary>> RecentlyUsedTackleGearSearch { get; set; }

        #endregion

        #region Raw values

        /// <summary>
        /// defaultValue comes back for a key with no stored value. Keys are plain strings, so two
        /// callers using the same key share one value.
        /// </summary>
        string GetString(string key, string defaultValue);

        void SetString(string key, string value);

        /// <summary>
        /// Works like GetString, but for long values.
        /// </summary>
        long GetLong(string key, long defaultValue);

        void SetLong(string key, long value);

        #endregion
    }
}
