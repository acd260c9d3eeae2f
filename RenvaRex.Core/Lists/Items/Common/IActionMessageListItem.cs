/*
 * Button list item that also shows a title, a description and an image, like an actionable
 * message.
 */
namespace RenvaRex.Core.Lists.Items.Common
{
    using RenvaRex.Core.Models.Imaging;

    public interface IActionMessageListItem : IButtonListItem, IListItem
    {
        string Title { get; set; }

        string Description { get; set; }

        Media Image { get; set; }
    }
}
