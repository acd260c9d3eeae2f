/*
 * Defines a list item that exposes a command for showing its context menu.
 */
using MvvmCross.Commands;

namespace RenvaRex.Core.Lists.Items.Common;
public interface IContextMenuListItem : IListItem
{
	IMvxCommand<IListItem> ShowContextMenuCommand { get; }
}
