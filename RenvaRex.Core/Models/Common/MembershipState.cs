/*
 * Membership states numbered 1 to 6, with Blocked set apart at 1000.
 */
namespace RenvaRex.Core.Models.Common
{
    public enum MembershipState
    {
        Member = 1,
        Requested,
        Admin,
        Owner,
        NonMember,
        Invited,
        Blocked = 1000,
    }
}
