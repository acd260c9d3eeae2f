/*
 * Maps a list item to the view type used to display it.
 */
namespace RenvaRex.Core.ViewModels.FAList;

public interface IFAListItem2ViewType
{
FAListViewType GetViewType(IFAItem item);
}
