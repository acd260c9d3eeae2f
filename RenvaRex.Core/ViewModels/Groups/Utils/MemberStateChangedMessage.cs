using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Groups.Utils
{
    /// <summary>
    /// Announces that a member of a group moved to a new membership state.
    /// </summary>
    public class MemberStateChangedMessage : MvxMessage
    {
        public IReadonlyGroup Group { get; }
        public GroupMember Member { get; }
        public MembershipState NewMembershipState { get; }

        public MemberStateChangedMessage(object sender, IReadonlyGroup group, GroupMember member, MembershipState newMembershipState)
            : base(sender)
        {
            Group = group;
            Member = member;
            NewMembershipState = newMembershipState;
        }
    }
}
