/*
 * Banner item with a read-only offer description and a settable subtitle.
 */
namespace RenvaRex.Core.Lists.Items.Memberships
{
    using RenvaRex.Core.Lists.Items.Common;

    public interface IVipBannerListItem : IListItem
    {
        string OfferDescription { get; }
        string SubTitle { get; set; }
    }
}
