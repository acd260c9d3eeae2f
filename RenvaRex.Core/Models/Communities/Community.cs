using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Communities;

/// <summary>
/// A group or business page seen as a place to post, with the user's membership there.
/// </summary>
public class Community : IId
{
    public string Id { get; set; }
    public string Name { get; set; }
    public EntityType Type { get; set; }
    public Media ProfilePhoto { get; set; }
    public List<string> Tags { get; set; }
    public MembershipState Membership { get; set; }
    public AllowedPostTypes AllowedPostTypes { get; set; }
}
