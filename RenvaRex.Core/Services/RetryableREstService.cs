/*
 * Adapts calls returning JResponse to the retry service: each attempt checks connectivity, runs
 * the call and turns a Failed status into an ApiServiceException, so the retry loop handles both;
 * on success the inner Result is returned.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Services;

public class RetryableRestService : IRetryableRestService
{
    private readonly INetworking _networking;
    private readonly IRetryableService _retryableService;

    public RetryableRestService(INetworking networking, IRetryableService retryableService)
    {
        _networking = networking;
        _retryableService = retryableService;
    }

    [Obsolete("Use the new ExecuteApiAsync")]
    public async Task<T> ExecuteRestAsync<T>(Func<Task<JResponse<T>>> request, string generalError = null)
    {
        var options = new RetryableOptions<JResponse<T>>();
        options.ErrorCodeManager.SetDefaultMessage(generalError, false);
        return await ExecuteRestAsync(request, options);
    }

    [Obsolete("Use the new ExecuteApiAsync")]
    public async Task<T> ExecuteRestAsync<T>(Func<Task<JResponse<T>>> request, RetryableOptions<JResponse<T>> options)
    {
        var response  = await _retryableService.ExecuteApiAsync(async () => await RequestAsAPI(request), options);
        // A null response, as when the loop gives up without rethrowing, yields default.
        return response == null ? default : response.Result;
    }

    private async Task<JResponse<T>> RequestAsAPI<T>(Func<Task<JResponse<T>>> func)
    {
        // Checked before every attempt, so the request is not sent offline; the retry service
        // answers this exception with a no-network prompt.
        if (!_networking.IsInternetConnected)
        {
            throw new NoNetworkConnectionException(Strings.Common_NoNetwork);
        }

        var response = await func();
        if (response.Status == ResponseStatus.Failed)
        {
            // Carries the response's error code and URL so the retry service has them when it logs
            // and translates the failure.
            throw new ApiServiceException(response.ErrorMessage)
            {
                ErrorCode = response?.ErrorCode,
                FromURL = response?.FromURL
            };
        }

        return response;
    }
}
