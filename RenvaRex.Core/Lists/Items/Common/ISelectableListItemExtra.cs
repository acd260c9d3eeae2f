/*
 * Extends selectable list items with a flag named ShowUnselected.
 */
namespace RenvaRex.Core.Lists.Items.Common;
public interface ISelectableListItemExtra : ISelectableListItem
{
	bool ShowUnselected { get; }
}
