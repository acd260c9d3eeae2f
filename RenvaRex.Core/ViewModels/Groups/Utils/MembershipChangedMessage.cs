/*
 * Messenger payload for a group membership change. The constructor writes the new membership and
 * adjusted member count into the object returned by group.Clone(), and exposes that as Group.
 * IsConfirmed defaults to an already completed true task.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Groups.Utils
{
    public class MembershipChangedMessage : MvxMessage
    {
        public readonly IReadonlyGroup Group;
        public bool IsRevertingOriginalMessage { get; set; } = false;
        
        public readonly GroupMember Member;
        public readonly MembershipState From;
        public readonly MembershipState To;
        public readonly Task<bool> IsConfirmed;
        
        /// <summary>
        /// +1 when a non-member or invitee becomes a member, -1 for any move to NonMember except from Invited, else 0.
        /// </summary>
        private int MembersCountChange => From != To
            ? ((From == MembershipState.NonMember ||
                From == MembershipState.Invited) && To == MembershipState.Member
                ? 1
                : (To == MembershipState.NonMember && From != MembershipState.Invited ? -1 : 0))
            : 0;
        
        public MembershipChangedMessage(
            object sender, 
            IReadonlyGroup group,
            MembershipState from,
            MembershipState to,
            GroupMember member,
            Task<bool> isCompleted = null): base(sender)
        {
            From = from;
            To = to;
            Member = member;
            var changed = group.Clone();
            // Invited to Member adds 1, Member to NonMember subtracts 1, and Invited to NonMember
            // leaves the count unchanged.
            changed.MembersCount += MembersCountChange;
            changed.Membership = to;
            // The count is floored at 1; a group of 1 whose member leaves still reports 1.
            if (changed.MembersCount < 1)
            {
                changed.MembersCount = 1;
            }
            Group = changed;
            IsConfirmed = isCompleted ?? Task.FromResult(true);
        }
    }
}
