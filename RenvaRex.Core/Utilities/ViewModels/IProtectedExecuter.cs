/*
 * Runs synchronous and asynchronous actions with exception handlers chosen by exception type, plus
 * an optional asynchronous finally action.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.ViewModels;

public interface IProtectedExecuter
{
    /// <summary>
    /// Default handlers keyed by exception type; each call can also pass its own dictionary, which
    /// defaults to null.
    /// </summary>
    Dictionary<Type, Func<Exception, Task>> DefaultExceptionActionsDictionary { get; set; }
    

    void ExecuteProtected(Action action,
        Dictionary<Type, Func<Exception, Task>> exceptionActionsDictionary = null, Func<Task> finallyAction = null);

    /// <summary>
    /// The generic overload hands back the action's result as Task&lt;T&gt;.
    /// </summary>
    Task<T> ExecuteProtected<T>(Func<Task<T>> action,
        Dictionary<Type, Func<Exception, Task>> exceptionActionsDictionary = null, Func<Task> finallyAction = null);

    Task ExecuteProtected(Func<Task> action,
        Dictionary<Type, Func<Exception, Task>> exceptionActionsDictionary = null, Func<Task> finallyAction = null);
}
