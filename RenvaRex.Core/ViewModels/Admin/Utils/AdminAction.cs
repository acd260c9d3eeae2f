/*
 * Admin actions: suspend or terminate a user, or make a staff pick.
 */
namespace RenvaRex.Core.ViewModels.Admin.Utils;

public enum AdminAction
{
    SuspendUser,
    TerminateUser,
    StaffPick
}
