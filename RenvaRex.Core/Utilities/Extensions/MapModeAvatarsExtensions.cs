/*
 * Maps map-mode avatar and avatar-color enums to what the map draws: GetImageName gives an image
 * resource name and GetFAColor gives an FAColor parsed from a hex string. Both methods are switch
 * expressions with a catch-all branch, so any value not listed, including an out-of-range cast,
 * still gets a result.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Utilities.Extensions;
public static class MapModeAvatarsExtensions
{
    /// <summary>
    /// Resource names follow two patterns: older entries end in "_icon", while the species entries
    /// and the two point layers start with "icon_". Any member without its own branch falls back to
    /// "custom_map_mode_icon", so a newly added avatar shows that image until a branch is written
    /// for it.
    /// </summary>
    public static string GetImageName(this MapModeAvatars mapModeAvatar)
    {
        return mapModeAvatar switch
        {
            MapModeAvatars.FishingRod => "fishing_rod_icon",
            MapModeAvatars.FishingBoat => "fishing_boat_icon",
            MapModeAvatars.Trophy => "trophy_icon",
            MapModeAvatars.Ice => "ice_icon",
            MapModeAvatars.Kayak => "kayak_icon",
            MapModeAvatars.Marker => "marker_icon",
            MapModeAvatars.Diving => "diving_icon",
            MapModeAvatars.Crab => "crab_icon",
            MapModeAvatars.Lobster => "lobster_icon",
            MapModeAvatars.Billfish => "billfish_icon",
            MapModeAvatars.Catfish => "catfish_icon",
            MapModeAvatars.Carp => "carp_icon",
            MapModeAvatars.Bass => "bass_icon",
            MapModeAvatars.CurrentLocation => "current_location_icon",
            MapModeAvatars.Grouper => "grouper_icon",
            MapModeAvatars.WaterAccess => "icon_access_points",
            MapModeAvatars.FishingSpots => "icon_fishing_spot",
            MapModeAvatars.Cichlid => "icon_fs_cichlid",
            MapModeAvatars.Crappie => "icon_fs_crappie",
            MapModeAvatars.Drum => "icon_fs_drum",
            MapModeAvatars.Flounder => "icon_fs_flounder",
            MapModeAvatars.Gar => "icon_fs_gar",
            MapModeAvatars.Inshore => "icon_fs_inshore",
            MapModeAvatars.Mackerel => "icon_fs_mackerel",
            MapModeAvatars.Perch => "icon_fs_perch",
            MapModeAvatars.PikeMuskie => "icon_fs_pike_muskie",
            MapModeAvatars.Salmon => "icon_fs_salmon",
            MapModeAvatars.Snakehead => "icon_fs_snakehead",
            MapModeAvatars.Snapper => "icon_fs_snapper",
            MapModeAvatars.Suckers => "icon_fs_suckers",
            MapModeAvatars.Sunfish => "icon_fs_sunfish",
            MapModeAvatars.Trout => "icon_fs_trout",
            MapModeAvatars.Tuna => "icon_fs_tuna",
            MapModeAvatars.Walleye => "icon_fs_walleye",
            _ => "custom_map_mode_icon",
        };
    }

    /// <summary>
    /// Each listed member's name is "C" plus the six hex digits it parses; for example, CFFAB40
    /// parses "FFAB40". The fallback string is written with a leading "#", unlike the listed
    /// branches. The string is parsed again on every call, and nothing is cached.
    /// </summary>
    public static FAColor GetFAColor(this MapModeAvatarColors mapModeAvatarColors)
    {
        return mapModeAvatarColors switch
        {
            MapModeAvatarColors.CFFAB40 => FAColorResolved.ParseARGB("FFAB40"),
            MapModeAvatarColors.C97C25E => FAColorResolved.ParseARGB("97C25E"),
            MapModeAvatarColors.CBE97FF => FAColorResolved.ParseARGB("BE97FF"),
            MapModeAvatarColors.CFD8383 => FAColorResolved.ParseARGB("FD8383"),
            MapModeAvatarColors.CBA9C91 => FAColorResolved.ParseARGB("BA9C91"),
            MapModeAvatarColors.C82B4FF => FAColorResolved.ParseARGB("82B4FF"),
            MapModeAvatarColors.C06CABE => FAColorResolved.ParseARGB("06CABE"),
            MapModeAvatarColors.C38F599 => FAColorResolved.ParseARGB("38F599"),
            MapModeAvatarColors.CDCCA00 => FAColorResolved.ParseARGB("DCCA00"),
            _ => FAColorResolved.ParseARGB("#F1F2F3"),
        };
    }
}
