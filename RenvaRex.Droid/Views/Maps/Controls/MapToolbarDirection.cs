/*
 * Two directions for a map toolbar: left to right and right to left.
 */
namespace RenvaRex.Droid.Views.Maps.Controls;

public enum MapToolbarDirection
{
    LeftToRight = 0,
    RightToLeft = 1,
}
