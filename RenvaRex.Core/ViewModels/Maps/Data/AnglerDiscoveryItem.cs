/*
 * A discover list entry for an angler: identity Id and image, membership level, catch count, and a
 * nullable follow state.
 */
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class AnglerDiscoveryItem : DiscoveryItem
{
    public string IdentityId { get; set; }
    public Media IdentityImage { get; set; }
    public MembershipLevels AccountLevel { get; set; }
    public int? CatchesCount { get; set; }
    public bool? IsFollowing { get; set; }
}
