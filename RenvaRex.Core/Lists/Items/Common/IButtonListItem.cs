/*
 * List item with one button, given by its title, its image and a command that receives the item.
 */
namespace RenvaRex.Core.Lists.Items.Common
{
    using RenvaRex.Core.Models.Imaging;
    using MvvmCross.Commands;

    public interface IButtonListItem : IListItem
    {
        public string CommandTitle { get; set; }

        public Media CommandImage { get; set; }

        public IMvxCommand<IListItem> Command { get; set; }
    }
}
