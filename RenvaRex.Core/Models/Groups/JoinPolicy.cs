/*
 * Tells how a group admits members, by request or by invitation only. Values start at 1, so 0 is
 * unnamed.
 */
namespace RenvaRex.Core.Models.Groups;

public enum JoinPolicy
{
    AllowRequests = 1,
    InviteOnly = 2
}
