namespace RenvaRex.Core.Lists.Items.Common
{
    using MvvmCross.Commands;
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// A message row (image, title, description) with an action button.
    /// </summary>
    public class ActionMessageListItem : IActionMessageListItem
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public Media Image { get; set; }

        public string CommandTitle { get; set; }

        public Media CommandImage { get; set; }

        public IMvxCommand<IListItem> Command { get; set; }
    }
}
