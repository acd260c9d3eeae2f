/*
 * Scroll direction values, with Still as the zero default.
 */
namespace RenvaRex.Droid.Lists.Utilities
{
    public enum ScrollMovement
    {
        Still = 0,
        Up = 1,
        Down = 2
    }
}
