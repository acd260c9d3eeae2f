/*
 * Runs calls returning T with either a general error message or typed options, or through
 * WithOptions.
 */
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services;

public interface IRetryableService
{
    IRetryableContext<T> WithOptions<T>();
    Task<T> ExecuteApiAsync<T>(
        Func<Task<T>> request,
        string generalError = null);
    Task<T> ExecuteApiAsync<T>(
        Func<Task<T>> request,
        RetryableOptions<T> options);
}
