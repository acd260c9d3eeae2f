/*
 * Lists six tide stages numbered 1 to 6 in declaration order, each with an EnumDisplay key for its
 * text. The default 0 names no stage.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
	public enum TidalState
	{
        [EnumDisplay(Display = "Tidal_State_HighTide")]
        HighTide = 1,

        [EnumDisplay(Display = "Tidal_State_HighSlack_StartingEbb")]
        HighSlack_StartingEbb = 2,

        [EnumDisplay(Display = "Tidal_State_MaxEbb")]
        MaxEbb = 3,

        [EnumDisplay(Display = "Tidal_State_LowTide")]
        LowTide = 4,

        /// <summary>
        /// The display key for this member names a low slack, so its shown text comes from that key
        /// and not from the member name.
        /// </summary>
        [EnumDisplay(Display = "Tidal_State_LowSlack_StartingFlood")]
        LowTide_StartingFlood = 5,
        
        [EnumDisplay(Display = "Tidal_State_Max_Flood")]
        Max_Flood = 6
    }
}
