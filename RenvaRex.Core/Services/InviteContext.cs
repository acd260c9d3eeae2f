/*
 * Invite context: None is the zero default, Group the only other value.
 */
namespace RenvaRex.Core.Services;

public enum InviteContext
{
    None = 0,
    Group = 1,
}
