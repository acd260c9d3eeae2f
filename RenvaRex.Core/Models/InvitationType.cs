/*
 * Whether an invitation is to the app or to a group.
 */
namespace RenvaRex.Core.Models
{
    public enum InvitationType
    {
        App,
        Group
    }
}
