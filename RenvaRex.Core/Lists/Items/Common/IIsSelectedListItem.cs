/*
 * List item carrying a selected flag that can be read and set.
 */
namespace RenvaRex.Core.Lists.Items.Common
{
    public interface IIsSelectedListItem : IListItem
    {
        public bool IsSelected { get; set; }
    }
}
