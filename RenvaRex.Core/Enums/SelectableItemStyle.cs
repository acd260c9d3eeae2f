/*
 * Selected is 0 and Unselected is 1, so an unset style is Selected.
 */
namespace RenvaRex.Core.Enums
{
    public enum SelectableItemStyle
    {
        Selected = 0,
        Unselected
    }
}
