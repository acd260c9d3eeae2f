/*
 * Two sharing menu modes: sharing content or sending invites.
 */
namespace RenvaRex.Core.Utilities.Sharing;

public enum SharingMenuMode
{
    Content,
    Invite
}
