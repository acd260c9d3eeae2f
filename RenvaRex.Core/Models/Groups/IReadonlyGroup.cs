using Newtonsoft.Json;
using RenvaRex.Core.Models.Common;
using static RenvaRex.Core.Models.Common.Privacy;
using RenvaRex.Core.Models.Communities;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.Groups;

/// <summary>
/// Read-only view of a group. JSON read as this interface becomes a Group; Clone gives an editable
/// copy.
/// </summary>
[JsonConverter(typeof(GroupConverter))]
public interface IReadonlyGroup : IId
{
    string Name { get; }
    RichText RichDescription { get; }
    List<string> Tags { get; }
    Media Photo { get; }
    GroupPrivacy Visibility { get; }
    PrivacyType FeedPrivacy { get; }
    JoinPolicy JoinPolicy { get; }
    AllowedPostTypes AllowedPostTypes { get; }
    EntityRegion Region { get; }
    string Rules { get; }
    IReadonlyFAPage Page { get; }
    GroupMember Owner { get; }
    MembershipState Membership { get; }
    int MembersCount { get; }
    int PendingRequestsCount { get; }
    int Version { get; }

    Group Clone();

    Community ToCommunity();
}
