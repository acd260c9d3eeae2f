/*
 * Each setter returns the context, so the options chain into one expression that ends in Execute.
 */
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services;

/// <summary>
/// Fluent options for one retryable API call; Execute runs the call with them.
/// </summary>
public interface IRetryableContext<T>
{
    RetryableOptions<T> Options { get; }

    IRetryableContext<T> SetMapping(Func<T, IActionResult> mapping);

    IRetryableContext<T> SetErrorHandlingType(ErrorHandlingType type);

    IRetryableContext<T> SetDoBeforeDisplayTask(Func<ApiServiceException, Task> action);

    IRetryableContext<T> SetAfterDisplayTask(Func<ApiServiceException, Task> action);

    /// <summary>
    /// canRetry defaults to true for a translated code.
    /// </summary>
    IRetryableContext<T> AddErrorCodeTranslation(string code, string message, bool canRetry = true);

    IRetryableContext<T> SetDisplayAlertCreationDeferred(bool deferred);

    IRetryableContext<T> ConfigureErrorCodeManager(Action<ErrorCodeManager> config);

    /// <summary>
    /// Takes a function rather than a started task, so the request can be made again on a retry.
    /// </summary>
    Task<T> Execute(Func<Task<T>> request);
}
