/*
 * Numbers waypoint kinds and, in a second enum, the groups those kinds fall into. Most
 * WaypointType members begin with a group name and an underscore, such as Fishing_ or
 * AccessPoint_, and that prefix matches a WaypointTypeCategory member. The Display attribute gives
 * each of those members a human-readable label. The two enums use separate numbering, so the code
 * of a kind never equals the code of its group.
 */
using System.ComponentModel.DataAnnotations;

namespace RenvaRex.Core.Enums
{
    public enum WaypointType
    {
        /// <summary>
        /// Marker has no Display attribute and no group prefix; its name matches the Marker
        /// category rather than a prefixed kind.
        /// </summary>
        Marker = 1,
        /// <summary>
        /// These interpolated strings have no placeholders, so each one is a constant and can be
        /// used as an attribute argument.
        /// </summary>
        [Display(Name = $"Bait Fish")] Fishing_Baitfish = 2,
        [Display(Name = $"Bite/Strike")] Fishing_BiteOrStrike = 3,
        [Display(Name = $"Fishing Spot")] Fishing_FishingSpot = 4,
        [Display(Name = $"Honey Hole")] Fishing_HoneyHole = 5,
        [Display(Name = $"School of Fish")] Fishing_School = 6,
        [Display(Name = $"Diving Spot")] Diving_Spot = 7,
        [Display(Name = $"Sighting Crab")] Sighting_Crab = 8,
        [Display(Name = $"Sighting Fish")] Sighting_Fish = 9,
        [Display(Name = $"Sighting Lobster")] Sighting_Lobster = 10,
        [Display(Name = $"Sighting Octopus")] Sighting_Octopus = 11,
        [Display(Name = $"Sighting Shrimp")] Sighting_Shrimp = 12,
        [Display(Name = $"Sighting Shellfish")] Sighting_Shellfish = 13,
        [Display(Name = $"Rapids")] WaterFeatures_Rapids = 14,
        [Display(Name = $"Strong Currents")] WaterFeatures_StrongCurrents = 15,
        [Display(Name = $"Structure")] WaterFeatures_Structure = 16,
        [Display(Name = $"Vegetation")] WaterFeatures_Vegetation = 17,
        [Display(Name = $"Waterfall")] WaterFeatures_Waterfall = 18,
        [Display(Name = $"Camping")] Amenities_Camping = 19,
        [Display(Name = $"Parking")] Amenities_Parking = 20,
        [Display(Name = $"Picnic Area")] Amenities_PicnicArea = 21,
        [Display(Name = $"Restrooms")] Amenities_Restrooms = 22,
        [Display(Name = $"Shelter")] Amenities_Shelter = 23,
        [Display(Name = $"Anchorages")] AccessPoint_Anchorages = 24,
        [Display(Name = $"Beach Access")] AccessPoint_BeachAccess = 25,
        [Display(Name = $"Boat Ramps")] AccessPoint_BoatRamps = 26,
        [Display(Name = $"Fishing Piers")] AccessPoint_FishingPiers = 27,
        [Display(Name = $"Fishing Jetties")] AccessPoint_FishingJetties = 28,
        [Display(Name = $"Fishing Fingers")] AccessPoint_FishingFingers = 29,
        [Display(Name = $"Marinas")] AccessPoint_Marinas = 30,
        [Display(Name = $"Kayak Access")] AccessPoint_KayakAccess = 31,
        [Display(Name = $"Water Access")] AccessPoint_WaterAccess = 32,
        [Display(Name = $"Oil Platforms")] AccessPoint_OilPlatforms = 33,
        [Display(Name = $"FADs")] AccessPoint_Fads = 34,
        [Display(Name = $"Artificial Reefs")] UnderwaterStructure_ArtificialReefs = 35,
        [Display(Name = $"Fish Attractors")] UnderwaterStructure_FishAttractors = 36,
        [Display(Name = $"Shipwrecks")] UnderwaterStructure_Shipwreck = 37,
        /// <summary>
        /// FishingTip and Notes have no group prefix, so their names match no WaypointTypeCategory
        /// member.
        /// </summary>
        [Display(Name = $"Fishing Tip")] FishingTip = 38,
        [Display(Name = $"Notes")] Notes = 39,
    }
    
    /// <summary>
    /// All starts at 1 and matches no member-name prefix; the other members, from Marker onward,
    /// each match one.
    /// </summary>
    public enum WaypointTypeCategory
    {
        All = 1,
        Marker = 2,
        Fishing = 3,
        Diving = 4,
        Sighting = 5,
        WaterFeatures = 6,
        Amenities = 7,
        AccessPoint = 8,
        UnderwaterStructure = 9,
    }
}
