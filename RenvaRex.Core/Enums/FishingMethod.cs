/*
 * Fishing methods numbered 1 to 27 with no gaps. Multi-word member names separate words with
 * underscores, while their Display names join the words, as Bobber_Fishing is shown as
 * BobberFishing.
 */
using System.ComponentModel.DataAnnotations;
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    /// <summary>
    /// DisplayNameAlphabetical is set to true on the type, so the numeric order here need not match
    /// the order in which the methods are listed.
    /// </summary>
    [EnumDisplayOrder(DisplayNameAlphabetical = true)]
    public enum FishingMethod
    {
        [Display(Name = "BobberFishing")]
        Bobber_Fishing = 1,

        [Display(Name = "BottomFishing")]
        Bottom_Fishing = 2,

        [Display(Name = "CaneFishing")]
        Cane_Fishing = 3,

        /// <summary>
        /// Single-word members such as Casting use nameof, so their Display name follows a rename
        /// of the member; multi-word members use fixed strings that a rename leaves unchanged.
        /// </summary>
        [Display(Name = nameof(Casting))]
        Casting = 4,

        [Display(Name = "DeepDrop")]
        Deep_Drop = 5,

        [Display(Name = "DeepWaterJigging")]
        Deep_Water_Jigging = 6,

        [Display(Name = nameof(Drift))]
        Drift = 7,

        [Display(Name = "FlyFishing")]
        Fly_Fishing = 8,

        /// <summary>
        /// The member name has a double underscore, and its Display name FreeLine leaves out the
        /// Hand part.
        /// </summary>
        [Display(Name = "FreeLine")]
        Free__Hand_Line = 9,

        [Display(Name = "IceFishing")]
        Ice_Fishing = 10,

        [Display(Name = "JerkFishing")]
        Jerk_Fishing = 11,

        [Display(Name = nameof(Jigging))]
        Jigging = 12,

        [Display(Name = "KiteFishing")]
        Kite_Fishing = 13,

        [Display(Name = "PoleFishing")]
        Pole_Fishing = 14,

        [Display(Name = "SpearFishingPole")]
        Spear_Fishing_Pole = 15,

        [Display(Name = "SurfCasting")]
        Surf_Casting = 16,

        [Display(Name = nameof(Trolling))]
        Trolling = 17,

        [Display(Name = "VerticalJigging")]
        Vertical_Jigging = 18,

        /// <summary>
        /// Values 19 to 27 come after Vertical_Jigging rather than next to related methods, so
        /// Trolling_Bump (26) is numbered far from Trolling (17).
        /// </summary>
        [Display(Name = "BowCompound")]
        Bow_Compound = 19,

        [Display(Name = "BowCross")]
        Bow_Cross = 20,

        [Display(Name = "BowLong")]
        Bow_Long = 21,

        [Display(Name = "BowRecurve")]
        Bow_Recurve = 22,

        [Display(Name = "GrabbingNoodling")]
        Grabbing_Noodling = 23,

        [Display(Name = "HandNet")]
        Hand_Net = 24,

        [Display(Name = "SpearFishingGun")]
        Spear_Fishing_Gun = 25,

        [Display(Name = "TrollingBump")]
        Trolling_Bump = 26,

        [Display(Name = "TrollingFast")]
        Trolling_Fast = 27
    }
}
