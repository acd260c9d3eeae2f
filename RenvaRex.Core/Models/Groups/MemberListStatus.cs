/*
 * Lists the membership states shown in a group member list, numbered 0 to 3.
 */
namespace RenvaRex.Core.Models.Groups;

public enum MemberListStatus
{
    Active = 0,
    Invited = 1,
    Pending = 2,
    Admin = 3
}
