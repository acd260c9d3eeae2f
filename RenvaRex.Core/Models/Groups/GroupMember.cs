using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Groups;

/// <summary>
/// An angler listed in a group with their role there.
/// </summary>
public class GroupMember
{
    public string Id { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string FullName { get; set; }
    public Media ProfileImage { get; set; }
    public MembershipLevels AccountLevel { get; set; }
    public MembershipState Membership { get; set; }
    public bool IsFollowing { get; set; }
}
