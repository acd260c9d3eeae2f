/*
 * Two list directions, Up and Down, passed to ad connectors when they preload and attach.
 */
namespace RenvaRex.Core.Utilities.Marketing
{
    public enum AdListDirection
    {
        Up,
        Down
    }
}
