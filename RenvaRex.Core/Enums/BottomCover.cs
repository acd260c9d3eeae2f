/*
 * Bottom cover kinds numbered 1 to 13 explicitly, each with an EnumDisplay string made of
 * BottomCover_ and the member name. Because every value is explicit, a new member takes the next
 * free number rather than shifting the existing ones.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum BottomCover
    {
        [EnumDisplay(Display = "BottomCover_Muck")]
        Muck = 1,

        [EnumDisplay(Display = "BottomCover_Sand")]
        Sand = 2,

        [EnumDisplay(Display = "BottomCover_HardBottom")]
        HardBottom = 3,

        [EnumDisplay(Display = "BottomCover_Gravel")]
        Gravel = 4,

        [EnumDisplay(Display = "BottomCover_Culvert")]
        Culvert = 5,

        [EnumDisplay(Display = "BottomCover_Rocks")]
        Rocks = 6,

        [EnumDisplay(Display = "BottomCover_Boulder")]
        Boulder = 7,

        [EnumDisplay(Display = "BottomCover_Grass")]
        Grass = 8,

        [EnumDisplay(Display = "BottomCover_Bridge")]
        Bridge =9,

        [EnumDisplay(Display = "BottomCover_Stumps")]
        Stumps = 10,

        /// <summary>
        /// The three vegetation kinds hold the last values, 11 to 13.
        /// </summary>
        [EnumDisplay(Display = "BottomCover_SubmergedVegetation")]
        SubmergedVegetation = 11,


        [EnumDisplay(Display = "BottomCover_FloatingVegetation")]
        FloatingVegetation = 12,

        [EnumDisplay(Display = "BottomCover_EmergentVegetation")]
        EmergentVegetation = 13
    }
}
