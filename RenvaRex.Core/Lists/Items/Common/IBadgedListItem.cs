/*
 * Item showing badge text, with a command that receives the item.
 */
namespace RenvaRex.Core.Lists.Items.Common

{
    using MvvmCross.Commands;

    public interface IBadgedListItem
    {
        public string Badge { get; }

        public IMvxCommand<IListItem> BadgeCommand { get; }
    }
}
