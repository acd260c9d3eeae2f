using System.Net;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.DeepLinking;

namespace RenvaRex.Core.Services;

/// <summary>
/// Resolves the handle of a short link (the last path segment of a shared link) through the web
/// API.
/// </summary>
public class DeepLinkingService : BaseRestApiService, IDeepLinkingService
{
    public DeepLinkingService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    public async Task<DeepLinkingEntity> GetEntityFromHandleAsync(string handle, CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/links/{WebUtility.UrlEncode(handle)}";
        var (entity, _) = await _restApiService.Get<DeepLinkingEntity>(url, null, true, cancellationToken);

        return entity;
    }
}
