using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using static RenvaRex.Core.Models.Common.Privacy;

namespace RenvaRex.Core.Models.Groups;

/// <summary>
/// A group as listed by the group search.
/// </summary>
public class GroupSearchModel
{
    public string Id { get; set; }
    public string Name { get; set; }
    public Media Photo { get; set; }
    public GroupPrivacy Visibility { get; set; }
    public MembershipState Membership { get; set; }
    public int MembersCount { get; set; }
}
