/*
 * Wraps a request in the retry loop of RetryableActionService: each attempt maps success to a
 * result, turns a missing connection or an API exception into a retryable failure or an abort, and
 * hides the loading indicator. When the loop ends by abort or refusal, HandleErrorAs decides
 * between rethrowing the last exception and running the after-display hook. The extension methods
 * let requests with no result reuse this by returning a dummy true value.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services;

public static class RetryableServiceExtensions
{
    public static Task ExecuteApiAsync(this IRetryableService service, Func<Task> request, string generalError = null)
    {
        return service.ExecuteApiAsync<object>(async () =>
        {
            await request();
            return true;
        }, generalError);
    }

    public static Task ExecuteApiAsync(this IRetryableService service, Func<Task> request, RetryableOptions<object> options)
    {
        return service.ExecuteApiAsync<object>(async () =>
        {
            await request();
            return true;
        }, options);
    }
}

public class RetryableService : IRetryableService
{
    private readonly IRetryableActionService _retryableActionService;
    private readonly ILoadingService _loadingService;
    private readonly ILog _log;

    public RetryableService(IRetryableActionService retryableActionService, ILoadingService loadingService, ILog log)
    {
        _retryableActionService = retryableActionService;
        _loadingService = loadingService;
        _log = log;
    }

    public IRetryableContext<T> WithOptions<T>()
    {
        return new RetryableContext<T>(this);
    }

    public async Task<T> ExecuteApiAsync<T>(Func<Task<T>> request, string generalError = null)
    {
        var options = new RetryableOptions<T>();
        options.ErrorCodeManager.SetDefaultMessage(generalError, false);
        return await ExecuteApiAsync(request, options);
    }

    public async Task<T> ExecuteApiAsync<T>(Func<Task<T>> request, RetryableOptions<T> options)
    {
        ApiServiceException lastException = null;
        // The default mapping wraps the value as success; a custom mapping may return a failure to
        // trigger the retry prompt for a value the server accepted.
        var mapResult = options.MapSuccessfulResult ?? (response => new ActionResultSuccess<T>(response));
        var ret = await _retryableActionService.ExecuteAsync<T>(async () =>
        {
            try
            {
                var response = await request();
                return mapResult(response);
            }
            catch (NoNetworkConnectionException)
            {
                // Waits one second before reporting no network; lastException is left as it was,
                // so a run that only failed offline rethrows OperationCanceledException.
                await Task.Delay(1000);
                return new ActionResultFailed(Strings.NoNetworkMessage);
            }
            catch (ApiServiceException apiException)
            {
                ErrorTranslation error = options.ErrorCodeManager.Translate(apiException);
                LogException(apiException);

                if (options.DoBeforeDisplayAsync != null)
                {
                    await options.DoBeforeDisplayAsync(apiException);
                }

                // A non-retryable error in Rethrow mode skips the retry prompt: the attempt aborts
                // and the translated message is wrapped for rethrow.
                if (HandleFailureAsAbort(options, error))
                {
                    lastException = new ErrorCodeException(error.Message, apiException);
                    return new ActionResultAbort();
                }
                else
                {
                    lastException = apiException;
                    return new ActionResultFailed(GetErrorMessage(error), error.Title ?? Strings.OopsExclamationMark)
                    {
                        CanRetry = error.CanRetry
                    };
                }
            }
            finally
            {
                // Runs after every attempt, whether it succeeded, failed or threw.
                _loadingService.HideLoading();
            }
        }, options.DisplayAlertCreationDeferred);

        // Item2 is true when the loop aborted or the user gave up.
        if (ret.Item2)
        {
            if (options.HandleErrorAs == ErrorHandlingType.Rethrow)
            {
                if (lastException != null)
                {
                    throw lastException;
                }

                throw new OperationCanceledException("Server communication error");
            }
            
            // The hook may get null when no API exception occurred. In any other case the default
            // value is simply returned.
            if (options.HandleErrorAs == ErrorHandlingType.Display && options.DoAfterDisplayAsync != null)
            {
                await options.DoAfterDisplayAsync(lastException);
            }
        }

        return ret.Item1;
    }

    private bool HandleFailureAsAbort<T>(RetryableOptions<T> options, ErrorTranslation error)
    {
        // Aborts only for non-retryable errors when the caller asked for rethrow; otherwise the
        // failure is shown.
        return !error.CanRetry && options.HandleErrorAs == ErrorHandlingType.Rethrow;
    }
    
    private string GetErrorMessage(ErrorTranslation error)
    {
        var added = !string.IsNullOrEmpty(error.Message) ? ". " : "";
        // Retryable errors get a question appended: "Server busy" becomes "Server busy. Want to
        // try again?", and an empty message becomes just the question; non-retryable messages stay
        // as they are.
        return !error.CanRetry ? error.Message : error.Message + added + "Want to try again?";
    }

    private void LogException(ApiServiceException apiException)
    {
        _log.Trace("Api Exception with Code " + apiException.ErrorCode);
        _log.Exception(apiException);
    }
}
