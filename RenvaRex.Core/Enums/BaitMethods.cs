/*
 * Defines two enums for bait presentation; every member has an EnumDisplay string and an explicit
 * value starting at 1, so 0 is never a named member.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum Bait_Direction
    {
        [EnumDisplay(Display = "Bait_Direction_With_Current")]
        Wave_Stop = 1,

        [EnumDisplay(Display = "Bait_Direction_Against_Current")]
        Against_Current =2,

        [EnumDisplay(Display = "Bait_Direction_Across_Current")]
        Across_Current = 3
    }

    /// <summary>
    /// Values rise from 1 to 5 in declaration order, and because each value is explicit, moving
    /// lines does not change any member's number.
    /// </summary>
    public enum Bait_Speed
    {
        [EnumDisplay(Display = "Bait_Speed_Wave_Stop")]
        Wave_Stop = 1,

        [EnumDisplay(Display = "Bait_Speed_Still")]
        Still = 2,

        [EnumDisplay(Display = "Bait_Speed_Slow")]
        Slow = 3,

        [EnumDisplay(Display = "Bait_Speed_Medium")]
        Medium = 4,

        [EnumDisplay(Display = "Bait_Speed_Fast")]
        Fast = 5



    }
}
