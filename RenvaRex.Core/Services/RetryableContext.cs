/*
 * Fluent builder over one RetryableOptions instance: every setter changes that shared instance and
 * returns this context so calls chain, and Execute hands the request and options to
 * IRetryableService.ExecuteApiAsync. Because the options are shared, settings changed after an
 * Execute call apply to later calls on the same context.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services;

public class RetryableContext<T> : IRetryableContext<T>
{
    private readonly IRetryableService _retryableService;
    private readonly RetryableOptions<T> _options;

    public RetryableContext(IRetryableService retryableService)
    {
        _retryableService = retryableService;
        // Defaults to Rethrow here, unlike the Display default on RetryableOptions itself.
        _options = new RetryableOptions<T>
        {
            HandleErrorAs = ErrorHandlingType.Rethrow
        };
    }

    public RetryableOptions<T> Options => _options;

    public IRetryableContext<T> SetMapping(Func<T, IActionResult> mapping)
    {
        _options.MapSuccessfulResult = mapping;
        return this;
    }

    public IRetryableContext<T> SetErrorHandlingType(ErrorHandlingType type)
    {
        _options.HandleErrorAs = type;
        return this;
    }

    public IRetryableContext<T> SetDoBeforeDisplayTask(Func<ApiServiceException, Task> action)
    {
        _options.DoBeforeDisplayAsync = action;
        return this;
    }

    public IRetryableContext<T> SetAfterDisplayTask(Func<ApiServiceException, Task> action)
    {
        _options.DoAfterDisplayAsync = action;
        return this;
    }

    /// <summary>
    /// Adds a code-to-message entry; the title is left unset and ShouldTranslate keeps its default
    /// of true.
    /// </summary>
    public IRetryableContext<T> AddErrorCodeTranslation(string code, string message, bool canRetry = true)
    {
        _options.ErrorCodeManager.Add(new ErrorCode
        {
            Code = code,
            CanRetry = canRetry,
            CustomMessage = message
        });
        return this;
    }

    public IRetryableContext<T> SetDisplayAlertCreationDeferred(bool deferred)
    {
        _options.DisplayAlertCreationDeferred = deferred;
        return this;
    }

    public IRetryableContext<T> ConfigureErrorCodeManager(Action<ErrorCodeManager> config)
    {
        // The callback runs immediately against the live manager, not at Execute time.
        config(_options.ErrorCodeManager);
        return this;
    }

    public virtual async Task<T> Execute(Func<Task<T>> request)
    {
        return await _retryableService.ExecuteApiAsync(request, _options);
    }
}
