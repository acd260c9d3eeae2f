using System.ComponentModel.DataAnnotations;

namespace RenvaRex.Core.Enums
{
    /// <summary>
    /// Numbers below 100 are top-level kinds, with 15, 25, 28, 31 and 32 unassigned. Four-digit
    /// subtype values are parent × 100 + index. AccessPoint 29 gives 2901–2912, UnderwaterStructure
    /// 30 gives 3001–3003, and Waypoint 33 gives 3301–3339, so 2903 / 100 = 29. The
    /// Waypoint_AccessPoint_* and Waypoint_UnderwaterStructure_* members repeat the AccessPoint and
    /// UnderwaterStructure subtypes under other numbers and in another order. For example,
    /// AccessPointBoatRamp is 2901 but Waypoint_AccessPoint_BoatRamps is 3326, so neither maps to
    /// the other by arithmetic. Declaration order is not value order: Waypoint (33) and PadusArea
    /// (34) are declared last, and Enum.GetValues returns members sorted by value. With default
    /// Newtonsoft.Json settings an enum is written as its number, so changing a value changes
    /// serialized output. Renaming a member changes what ToString returns, including the
    /// underscores in Waypoint names.
    /// </summary>
    public enum EntityType
    {
        /// <summary>
        /// No type set: the default value of a type field that was never filled.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Entity type for body of water objects.
        /// </summary>
        BodyOfWater = 1,

        /// <summary>
        /// Entity type for fish species objects.
        /// </summary>
        FishSpecies = 2,

        /// <summary>
        /// Entity type for user objects.
        /// </summary>
        User = 3,

        /// <summary>
        /// Entity type for catch objects.
        /// </summary>
        Catch = 4,

        /// <summary>
        /// Entity type for location objects.
        /// </summary>
        Location = 5,

        /// <summary>
        /// The user's current position picked as a location (a Location subtype: 5 × 100 + 1).
        /// </summary>
        LocationMyLocation = 501,

        /// <summary>
        /// Entity type for report objects.
        /// </summary>
        Report = 6,

        /// <summary>
        /// Entity type for follow objects.
        /// </summary>
        Follow = 7,

        /// <summary>
        /// Entity type for comment objects.
        /// </summary>
        Comment = 8,

        /// <summary>
        /// Entity type for reply objects.
        /// </summary>
        Reply = 9,

        /// <summary>
        /// Entity type for photo post objects.
        /// </summary>
        PhotoPost = 10,

        /// <summary>
        /// Entity type for buoy objects.
        /// </summary>
        Buoy = 11,

        /// <summary>
        /// Entity type for gauge objects.
        /// </summary>
        Gauge = 12,

        /// <summary>
        /// Entity type for post share objects.
        /// </summary>
        PostShare = 13,

        /// <summary>
        /// Entity type for place objects.
        /// </summary>
        Place = 14,

        /// <summary>
        /// Entity type for groups.
        /// </summary>
        Group = 16,

        /// <summary>
        /// Entity type for pages.
        /// </summary>
        Page = 17,

        /// <summary>
        /// Entity type for advertisement.
        /// </summary>
        Advertisement = 18,

        /// <summary>
        /// Entity type for brands.
        /// </summary>
        Brand = 19,

        /// <summary>
        /// Entity type for tackle gear manufacturers.
        /// </summary>
        TackleGearManufacturer = 20,

        /// <summary>
        /// Entity type for tackle gear groups.
        /// </summary>
        TackleGearGroup = 21,

        /// <summary>
        /// Entity type for tackle gear products.
        /// </summary>
        TackleGearProduct = 22,

        /// <summary>
        /// Entity type for recommendations.
        /// </summary>
        Recommendations = 23,

        /// <summary>
        /// Entity type for announcements.
        /// </summary>
        Announcement = 24,

        /// <summary>
        /// Entity type for review prompts.
        /// </summary>
        ReviewPrompt = 26,

        /// <summary>
        /// Entity type for post edit prompts.
        /// </summary>
        PostEditPrompt = 27,

        /// <summary>
        /// Entity type for access points.
        /// </summary>
        AccessPoint = 29,

        /// <summary>
        /// Entity type for access point subtype boat ramps.
        /// </summary>
        AccessPointBoatRamp = 2901,

        /// <summary>
        /// Entity type for access point subtype fishing piers.
        /// </summary>
        AccessPointFishingPier = 2902,

        /// <summary>
        /// Entity type for access point subtype fishing rock jetties.
        /// </summary>
        AccessPointFishingRockJetty = 2903,

        /// <summary>
        /// Entity type for access point subtype beach access.
        /// </summary>
        AccessPointBeachAccess = 2904,

        /// <summary>
        /// Entity type for access point subtype stream river and lake access.
        /// </summary>
        AccessPointStreamRiverLakeAccess = 2905,

        /// <summary>
        /// Entity type for access point subtype kayak access.
        /// </summary>
        AccessPointKayakAccess = 2906,

        /// <summary>
        /// Entity type for access point subtype anchorages for boats.
        /// </summary>
        AccessPointAnchoragesForBoats = 2907,

        /// <summary>
        /// Entity type for access point subtype bridges.
        /// </summary>
        AccessPointBridge = 2908,

        /// <summary>
        /// Entity type for access point subtype fishing fingers.
        /// </summary>
        AccessPointFinger = 2909,

        /// <summary>
        /// Entity type for access point subtype marinas.
        /// </summary>
        AccessPointMarina = 2910,

        /// <summary>
        /// Entity type for access point subtype oil and gas platforms.
        /// </summary>
        AccessPointOilPlatform = 2911,

        /// <summary>
        /// Entity type for access point subtype FADs.
        /// </summary>
        AccessPointFishAggregatingDevice = 2912,

        /// <summary>
        /// Entity type for underwater structures.
        /// </summary>
        UnderwaterStructure = 30,

        /// <summary>
        /// Entity type for underwater structure subtype artificial reefs.
        /// </summary>
        UnderwaterStructureArtificialReef = 3001,

        /// <summary>
        /// Entity type for underwater structure subtype fish attractors.
        /// </summary>
        UnderwaterStructureFishAttractor = 3002,

        /// <summary>
        /// Entity type for underwater structure subtype shipwrecks.
        /// </summary>
        UnderwaterStructureShipwrecks = 3003,

        /// <summary>
        /// Entity type for waypoint marker.
        /// </summary>
        Waypoint_Marker = 3301,

        /// <summary>
        /// Entity type for waypoint type fishing baitfish.
        /// </summary>
        Waypoint_Fishing_Baitfish = 3302,

        /// <summary>
        /// Entity type for waypoint type fishing bite or strike zone.
        /// </summary>
        Waypoint_Fishing_BiteOrStrike = 3303,

        /// <summary>
        /// Entity type for waypoint type fishing spot.
        /// </summary>
        Waypoint_Fishing_FishingSpot = 3304,

        /// <summary>
        /// Entity type for waypoint type fishing honey hole.
        /// </summary>
        Waypoint_Fishing_HoneyHole = 3305,

        /// <summary>
        /// Entity type for waypoint type fishing school.
        /// </summary>
        Waypoint_Fishing_School = 3306,

        /// <summary>
        /// Entity type for waypoint type diving spot.
        /// </summary>
        Waypoint_Diving_Spot = 3307,

        /// <summary>
        /// Entity type for waypoint type sighting crab.
        /// </summary>
        Waypoint_Sighting_Crab = 3308,

        /// <summary>
        /// Entity type for waypoint type sighting fish.
        /// </summary>
        Waypoint_Sighting_Fish = 3309,

        /// <summary>
        /// Entity type for waypoint type sighting lobster.
        /// </summary>
        Waypoint_Sighting_Lobster = 3310,

        /// <summary>
        /// Entity type for waypoint type sighting octopus.
        /// </summary>
        Waypoint_Sighting_Octopus = 3311,

        /// <summary>
        /// Entity type for waypoint type sighting shrimp.
        /// </summary>
        Waypoint_Sighting_Shrimp = 3312,

        /// <summary>
        /// Entity type for waypoint type sighting shellfish.
        /// </summary>
        Waypoint_Sighting_Shellfish = 3313,

        /// <summary>
        /// Entity type for waypoint type water features rapids.
        /// </summary>
        Waypoint_WaterFeatures_Rapids = 3314,

        /// <summary>
        /// Entity type for waypoint type water features strong currents.
        /// </summary>
        Waypoint_WaterFeatures_StrongCurrents = 3315,

        /// <summary>
        /// Entity type for waypoint type water features structure.
        /// </summary>
        Waypoint_WaterFeatures_Structure = 3316,

        /// <summary>
        /// Entity type for waypoint type water features vegetation.
        /// </summary>
        Waypoint_WaterFeatures_Vegetation = 3317,

        /// <summary>
        /// Entity type for waypoint type water features waterfall.
        /// </summary>
        Waypoint_WaterFeatures_Waterfall = 3318,

        /// <summary>
        /// Entity type for waypoint type amenities camping.
        /// </summary>
        Waypoint_Amenities_Camping = 3319,

        /// <summary>
        /// Entity type for waypoint type amenities parking.
        /// </summary>
        Waypoint_Amenities_Parking = 3320,

        /// <summary>
        /// Entity type for waypoint type amenities picnic area.
        /// </summary>
        Waypoint_Amenities_PicnicArea = 3321,

        /// <summary>
        /// Entity type for waypoint type amenities restrooms.
        /// </summary>
        Waypoint_Amenities_Restrooms = 3322,

        /// <summary>
        /// Entity type for waypoint type amenities shelter.
        /// </summary>
        Waypoint_Amenities_Shelter = 3323,

        /// <summary>
        /// Entity type for waypoint type access point anchorages.
        /// </summary>
        Waypoint_AccessPoint_Anchorages = 3324,

        /// <summary>
        /// Entity type for waypoint type access point beach access.
        /// </summary>
        Waypoint_AccessPoint_BeachAccess = 3325,

        /// <summary>
        /// Entity type for waypoint type access point boat ramps.
        /// </summary>
        Waypoint_AccessPoint_BoatRamps = 3326,

        /// <summary>
        /// Entity type for waypoint type access point fishing piers.
        /// </summary>
        Waypoint_AccessPoint_FishingPiers = 3327,

        /// <summary>
        /// Entity type for waypoint type access point fishing jetties.
        /// </summary>
        Waypoint_AccessPoint_FishingJetties = 3328,

        /// <summary>
        /// Entity type for waypoint type access point fishing fingers.
        /// </summary>
        Waypoint_AccessPoint_FishingFingers = 3329,

        /// <summary>
        /// Entity type for waypoint type access point marinas.
        /// </summary>
        Waypoint_AccessPoint_Marinas = 3330,

        /// <summary>
        /// Entity type for waypoint type access point kayak access.
        /// </summary>
        Waypoint_AccessPoint_KayakAccess = 3331,

        /// <summary>
        /// Entity type for waypoint type access point water access.
        /// </summary>
        Waypoint_AccessPoint_WaterAccess = 3332,

        /// <summary>
        /// Entity type for waypoint type access point oil platforms.
        /// </summary>
        Waypoint_AccessPoint_OilPlatforms = 3333,

        /// <summary>
        /// Entity type for waypoint type access point FADs.
        /// </summary>
        Waypoint_AccessPoint_Fads = 3334,

        /// <summary>
        /// Entity type for waypoint type underwater structure artificial reefs.
        /// </summary>
        Waypoint_UnderwaterStructure_ArtificialReefs = 3335,

        /// <summary>
        /// Entity type for waypoint type underwater structure fish attractors.
        /// </summary>
        Waypoint_UnderwaterStructure_FishAttractors = 3336,

        /// <summary>
        /// Entity type for waypoint type underwater structure shipwreck.
        /// </summary>
        Waypoint_UnderwaterStructure_Shipwreck = 3337,

        /// <summary>
        /// Entity type for waypoint type fishing tip.
        /// </summary>
        Waypoint_FishingTip = 3338,

        /// <summary>
        /// Entity type for waypoint type notes.
        /// </summary>
        Waypoint_Notes = 3339,

        /// <summary>
        /// Values from 1000 up do not follow the parent × 100 rule. 1000 / 100 is 10, which is
        /// PhotoPost, and that is not a parent of this member.
        /// </summary>
        LoadingIndicator = 1000,

        /// <summary>
        /// Division by 100 also gives 10 here, so deriving a parent from any four-digit value has
        /// to exclude the 1000–1010 block.
        /// </summary>
        EndOfListIndicator = 1001,

        /// <summary>
        /// Entity type for like objects.
        /// </summary>
        Like = 1002,

        /// <summary>
        /// Separate from TackleGearManufacturer, TackleGearGroup and TackleGearProduct (20–22), and
        /// with no counterpart below 100. 1003 is unassigned.
        /// </summary>
        TackleGear = 1004,

        /// <summary>
        /// 1005 to 1009 are unassigned. Casting those numbers to EntityType yields no named member,
        /// and Enum.IsDefined returns false for them.
        /// </summary>
        Coordinate = 1010,

        /// <summary>
        /// This is a generic "Waypoint" type (for places).
        /// </summary>
        Waypoint = 33,

        /// <summary>
        /// Takes the next number after Waypoint (33). No four-digit values are built on 34.
        /// </summary>
        PadusArea = 34,

        /// <summary>
        /// A user's profile image, as an upload kind of the media outbox.
        /// </summary>
        ProfileImage = 35,

        /// <summary>
        /// A user's or community's cover image, as an upload kind of the media outbox.
        /// </summary>
        CoverImage = 36
    }
}
