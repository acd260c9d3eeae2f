/*
 * Modes for finding anglers: standard, inviting to a group, or making a page admin.
 */
namespace RenvaRex.Core.ViewModels.Anglers;

public enum FindAnglersMode
{
    Standard,
    InviteToGroup,
    MakePageAdmin
}
