using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Groups.Utils
{
    /// <summary>
    /// Announces that the logged-in user's membership of a group changed; Member is null when the
    /// change concerns the user rather than another member.
    /// </summary>
    public class GroupMembershipChangedMessage : MvxMessage
    {
        public IReadonlyGroup Group { get; }
        public MembershipState From { get; }
        public MembershipState To { get; }
        public GroupMember Member { get; }

        public GroupMembershipChangedMessage(object sender, IReadonlyGroup group, MembershipState from, MembershipState to, GroupMember member = null)
            : base(sender)
        {
            Group = group;
            From = from;
            To = to;
            Member = member;
        }
    }
}
