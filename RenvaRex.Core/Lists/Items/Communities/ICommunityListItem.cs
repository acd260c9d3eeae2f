/*
 * Community row with a photo, an attributed name and a subtitle; it declares its own Name instead
 * of inheriting INamedListItem.
 */
namespace RenvaRex.Core.Lists.Items.Communities
{
    using RenvaRex.Core.Lists.Items.Common;
    using RenvaRex.Core.Models.Imaging;
    using RenvaRex.Core.Models.Reviews;
    using RenvaRex.Core.Models.Text;

    public interface ICommunityListItem : IListItem
    {
        Media Photo { get; }

        AttributedText Name { get; }

        string Subtitle { get; }
    }
}
