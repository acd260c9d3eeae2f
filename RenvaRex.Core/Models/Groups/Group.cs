/*
 * Editable group model that JSON read as IReadonlyGroup is populated into. It carries the group's
 * profile, privacy and join settings, allowed post kinds, owner, the user's membership and counts.
 * Clone gives a copy for editing, and ToCommunity projects the group into the smaller Community
 * shape.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using static RenvaRex.Core.Models.Common.Privacy;
using RenvaRex.Core.Models.Communities;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.Groups;

/// <summary>
/// An editable group as the service sends it.
/// </summary>
public class Group : IReadonlyGroup
{
    public string Id { get; set; }
    public string Name { get; set; }
    public RichText RichDescription { get; set; }
    public List<string> Tags { get; set; }
    public Media Photo { get; set; }
    public GroupPrivacy Visibility { get; set; }
    public PrivacyType FeedPrivacy { get; set; }
    public JoinPolicy JoinPolicy { get; set; }
    public AllowedPostTypes AllowedPostTypes { get; set; }
    public EntityRegion Region { get; set; }
    public string Rules { get; set; }
    public IReadonlyFAPage Page { get; set; }
    public GroupMember Owner { get; set; }
    public MembershipState Membership { get; set; }
    public int MembersCount { get; set; }
    public int PendingRequestsCount { get; set; }
    public int Version { get; set; }

    /// <summary>
    /// A shallow copy: the tag list is new, other objects are shared with the original.
    /// </summary>
    public Group Clone()
    {
        var clone = (Group)MemberwiseClone();
        // A null tag list stays null in the clone.
        clone.Tags = Tags?.ToList();
        return clone;
    }

    public Community ToCommunity()
    {
        // The community gets the same Tags list and Photo object rather than copies, so a later
        // change to that list shows in both; Visibility, JoinPolicy, counts and the other
        // remaining fields are not carried over.
        return new Community
        {
            Id = Id,
            Name = Name,
            Type = EntityType.Group,
            ProfilePhoto = Photo,
            Tags = Tags,
            Membership = Membership,
            AllowedPostTypes = AllowedPostTypes
        };
    }
}
