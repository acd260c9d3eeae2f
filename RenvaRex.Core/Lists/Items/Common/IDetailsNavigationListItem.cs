/*
 * List item with a command that opens its details and is passed the item.
 */
namespace RenvaRex.Core.Lists.Items.Common
{
    using MvvmCross.Commands;

    public interface IDetailsNavigationListItem : IListItem
    {
        IMvxCommand<IListItem> ShowDetailsCommand { get; }
    }
}
