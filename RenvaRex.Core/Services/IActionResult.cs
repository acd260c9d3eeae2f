/*
 * Defines separate result contracts: the outcome type, a title and message, a retry flag and a
 * typed Result. A class can implement several of them. IActionResult<T> does not inherit
 * IActionResult.
 */
using System;

namespace RenvaRex.Core.Services
{
    public enum ActionResultType
    {
        Failed,
        Abort,
        Success
    }

    public interface IActionResult
    {
        ActionResultType Type { get; }
    }

    public interface IActionResultMessage
    {
        string Title { get; }
        string Message { get; }
    }

    public interface IActionResultRetryable
    {
        bool CanRetry { get; }
    }

    public interface IActionResult<T>
    {
        T Result { get; }
    }
}
