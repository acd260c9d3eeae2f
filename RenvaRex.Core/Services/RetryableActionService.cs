/*
 * Runs an action repeatedly, showing a retry alert after each failure, until it succeeds, aborts,
 * or the user stops. The result is a pair: the value from the last result, or default, and a flag
 * that is true when the loop ended by abort or by the user giving up.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.Services;

public class RetryableActionService : IRetryableActionService
{
    private readonly IUserInteraction _userInteraction;

    public RetryableActionService(IUserInteraction userInteraction)
    {
        _userInteraction = userInteraction;
    }

    public async Task<(T, bool)> ExecuteAsync<T>(Func<Task<IActionResult>> action, bool alertCreationDeferred = false)
    {
        // Unless deferred, one alert is made up front and reused for every try, showing a running
        // state while the action executes.
        IBootAlert alert = null;
        try
        {
            if (!alertCreationDeferred)
            {
                alert = _userInteraction.CreateBootAlert(BootAlertMode.Retryable);
            }

            while (true)
            {
                var lastTry = await RunAction(action, alert);
                // A Failed type or a null result falls through to the retry prompt.
                switch (lastTry?.Type)
                {
                    case ActionResultType.Abort:
                        return (GetResult<T>(lastTry), true);
                    case ActionResultType.Success:
                        return (GetResult<T>(lastTry), false);
                }

                if (alertCreationDeferred)
                {
                    // In deferred mode a fresh alert is made after each failure, closing the
                    // previous one.
                    alert?.Close();
                    alert = _userInteraction.CreateBootAlert(BootAlertMode.Retryable);
                }

                var userWantsRetry = await CanRetry(alert, lastTry);
                if(!userWantsRetry)
                {
                    // User declined or retry was not allowed: no value, flag set.
                    return (default, true);
                }
            }
        }
        finally
        {
            // Closes whichever alert exists on every exit, including exceptions thrown by the
            // action.
            alert?.Close();
        }
    }

    private async Task<IActionResult> RunAction(Func<Task<IActionResult>> action, IBootAlert alert)
    {
        try
        {
            if (alert != null)
            {
                alert.IsRunning = true;
            }

            return await action();
        }
        finally
        {
            if (alert != null)
            {
                alert.IsRunning = false;
            }
        }
    }

    private T GetResult<T>(IActionResult lastTry)
    {
        return lastTry is IActionResult<T> result ? result.Result : default(T);
    }

    private async Task<bool> CanRetry(IBootAlert alert, IActionResult actionResult)
    {
        var canRetry = (actionResult as IActionResultRetryable)?.CanRetry ?? true;
        // The dialog is always shown; the loop continues only if the user picks Retry and the
        // result allows retrying. When it does not, the confirm button reads OK and cancel is
        // hidden, so confirming ends the loop.
        return await _userInteraction.ShowBootAsync(alert, GetBootSettings(actionResult, canRetry)) == BootResult.Retry && canRetry;
    }

    private AlertSettings GetBootSettings(IActionResult actionResult, bool canRetry)
    {
        return new AlertSettings
        {
            Mode = BootAlertMode.Retryable,
            Title = (actionResult as IActionResultMessage)?.Title ?? Strings.OopsExclamationMark,
            Message = (actionResult as IActionResultMessage)?.Message,
            HideCancel = !canRetry,
            ConfirmTitle = canRetry ? Strings.TryAgain : Strings.OK,
            CancelTitle = Strings.Cancel
        };
    }
}
