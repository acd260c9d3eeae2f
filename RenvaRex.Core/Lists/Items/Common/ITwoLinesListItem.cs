/*
 * Named list item with a second line of subtitle text.
 */
namespace RenvaRex.Core.Lists.Items.Common
{
    public interface ITwoLinesListItem : INamedListItem, IListItem
    {
        string Subtitle { get; }
    }
}
