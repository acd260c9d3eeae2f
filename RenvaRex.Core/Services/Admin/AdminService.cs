using RenvaRex.Core.Services.Base;
using RenvaRex.Core.ViewModels.Admin.Components;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Admin;

/// <summary>
/// REST calls of the admin tools, under api/admin: staff picks of posts and deactivation of users.
/// Enum values travel as their numbers.
/// </summary>
public class AdminService : BaseRestApiService, IAdminService
{
    public AdminService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    public async Task<object> StaffPickPost(string postId, StaffPickFeed staffPickFeed, CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/admin/posts/{postId}/staffpick?feed={(int)staffPickFeed}";
        var (result, _) = await _restApiService.Post<object>(url, null, true, cancellationToken);

        return result;
    }

    /// <summary>
    /// suspendDuration is the number of days the user stays suspended.
    /// </summary>
    public async Task<object> SuspendUser(string userId, int suspendDuration, DeactivateReason suspendReason, CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/admin/users/{userId}/suspend?duration={suspendDuration}&reason={(int)suspendReason}";
        var (result, _) = await _restApiService.Post<object>(url, null, true, cancellationToken);

        return result;
    }

    public async Task<object> TerminateUser(string userId, DeactivateReason terminateReason, CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/admin/users/{userId}/terminate?reason={(int)terminateReason}";
        var (result, _) = await _restApiService.Post<object>(url, null, true, cancellationToken);

        return result;
    }
}
