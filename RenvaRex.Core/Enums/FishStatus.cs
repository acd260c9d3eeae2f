/*
 * Outcome for a caught fish, numbered 1 to 3 with EnumDisplay strings, so the default value 0
 * names no status.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum FishStatus
    {
        [EnumDisplay(Display = "FishStatus_ReleasedAlive")]
        ReleasedAlive =1,

        [EnumDisplay(Display = "FishStatus_ReleasedDead")]
        ReleasedDead = 2,

        [EnumDisplay(Display = "FishStatus_Kept")] 
        Kept =3
    }
}
