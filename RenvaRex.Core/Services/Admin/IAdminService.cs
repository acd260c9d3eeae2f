/*
 * Declares the admin moderation contract: featuring a post in a staff-pick feed, suspending a user
 * for a given duration, or terminating one, each with a reason.
 */
using RenvaRex.Core.ViewModels.Admin.Components;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Admin;

public interface IAdminService
{
    Task<object> StaffPickPost(string postId, StaffPickFeed staffPickFeed, CancellationToken cancellationToken);

    Task<object> SuspendUser(string userId, int suspendDuration, DeactivateReason suspendReason, CancellationToken cancellationToken);

    Task<object> TerminateUser(string userId, DeactivateReason terminateReason, CancellationToken cancellationToken);
}
