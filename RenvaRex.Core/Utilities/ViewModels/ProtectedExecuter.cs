using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities.ViewModels;

/// <summary>
/// Runs an action and hands an exception to the handler registered for its type, or for the
/// nearest base type, in the call's dictionary (or DefaultExceptionActionsDictionary when the call
/// has none). Without a handler the exception is logged and the user gets a short notice: no network,
/// or a general error. The finally step runs in every case.
/// </summary>
public class ProtectedExecuter : IProtectedExecuter
{
    private readonly ILog _log;
    private readonly IUserInteraction _userInteraction;

    public ProtectedExecuter(ILog log, IUserInteraction userInteraction)
    {
        _log = log;
        _userInteraction = userInteraction;
    }

    public Dictionary<Type, Func<Exception, Task>> DefaultExceptionActionsDictionary { get; set; }

    /// <summary>
    /// The handler is started but not awaited, since the caller is synchronous.
    /// </summary>
    public void ExecuteProtected(Action action, Dictionary<Type, Func<Exception, Task>> exceptionActionsDictionary = null, Func<Task> finallyAction = null)
    {
        try
        {
            action();
        }
        catch (Exception ex)
        {
            _ = HandleSafelyAsync(ex, exceptionActionsDictionary);
        }
        finally
        {
            if (finallyAction != null)
            {
                _ = RunSafelyAsync(finallyAction);
            }
        }
    }

    /// <summary>
    /// Returns default(T) when the action failed.
    /// </summary>
    public async Task<T> ExecuteProtected<T>(Func<Task<T>> action, Dictionary<Type, Func<Exception, Task>> exceptionActionsDictionary = null, Func<Task> finallyAction = null)
    {
        try
        {
            return await action();
        }
        catch (Exception ex)
        {
            await HandleAsync(ex, exceptionActionsDictionary);
            return default;
        }
        finally
        {
            if (finallyAction != null)
            {
                await finallyAction();
            }
        }
    }

    public async Task ExecuteProtected(Func<Task> action, Dictionary<Type, Func<Exception, Task>> exceptionActionsDictionary = null, Func<Task> finallyAction = null)
    {
        try
        {
            await action();
        }
        catch (Exception ex)
        {
            await HandleAsync(ex, exceptionActionsDictionary);
        }
        finally
        {
            if (finallyAction != null)
            {
                await finallyAction();
            }
        }
    }

    private async Task HandleAsync(Exception ex, Dictionary<Type, Func<Exception, Task>> exceptionActionsDictionary)
    {
        var handlers = exceptionActionsDictionary ?? DefaultExceptionActionsDictionary;
        for (var type = ex.GetType(); type != null && handlers != null; type = type.BaseType)
        {
            if (handlers.TryGetValue(type, out var handler))
            {
                if (handler != null)
                {
                    await handler(ex);
                }
                return;
            }
        }

        _log?.Exception(ex);
        _userInteraction?.LowPriorityAlert(ex is NoNetworkConnectionException ? Strings.Common_NoNetwork : Strings.Common_GeneralAppError, AlertLength.Long);
    }

    private async Task HandleSafelyAsync(Exception ex, Dictionary<Type, Func<Exception, Task>> exceptionActionsDictionary)
    {
        try
        {
            await HandleAsync(ex, exceptionActionsDictionary);
        }
        catch (Exception handlerException)
        {
            _log?.Exception(handlerException);
        }
    }

    private async Task RunSafelyAsync(Func<Task> action)
    {
        try
        {
            await action();
        }
        catch (Exception ex)
        {
            _log?.Exception(ex);
        }
    }
}
