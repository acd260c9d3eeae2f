/*
 * Enumerates image styles, numbered implicitly from zero, so reordering members changes their
 * values.
 */
namespace RenvaRex.Core.ViewModels.FAList;

public enum ImageStyle
{
    Wide_3_2,
    Square,
    Circle,
    FixedSquare,
    Wide_16_9,
    Round, Wide, Wide16by9, SquareRoundRect, Avatar, Cover, Small, HorizontalLeft
}
