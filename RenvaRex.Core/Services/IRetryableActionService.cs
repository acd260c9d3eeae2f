/*
 * Executes an action-result producer, returning a typed value with a success flag.
 */
using MvvmCross.Logging;
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services;

public interface IRetryableActionService
{
    Task<(T Value, bool Success)> ExecuteAsync<T>(
        Func<Task<IActionResult>> action,
        bool alertCreationDeferred = false);
}
