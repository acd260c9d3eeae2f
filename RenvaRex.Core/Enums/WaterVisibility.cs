/*
 * Orders water clarity from Excellent at 1 to VeryPoor at 6, each with an EnumDisplay key. Values
 * rise from Excellent toward VeryPoor, and the default 0 matches none.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum WaterVisibility
    {
        [EnumDisplay(Display = "Water_Visibility_Excellent")]
        Excellent = 1,

        [EnumDisplay(Display = "Water_Visibility_VeryGood")]
        VeryGood = 2,

        [EnumDisplay(Display = "Water_Visibility_Good")]
        Good = 3,

        [EnumDisplay(Display = "Water_Visibility_Fair")]
        Fair = 4,

        [EnumDisplay(Display = "Water_Visibility_Poor")]
        Poor = 5,

        [EnumDisplay(Display = "Water_Visibility_VeryPoor")]
        VeryPoor = 6
    }
}
