/*
 * Item with a selected flag whose selection can also be turned on or off.
 */
namespace RenvaRex.Core.Lists.Items.Common
{
    public interface ISelectableListItem : IListItem, IIsSelectedListItem
    {
        bool IsSelectionEnabled { get; set; }
    }
}
