using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Threading;

/// <summary>
/// One NamedThread per name, made on first use, so work given the same name runs one item at a
/// time.
/// </summary>
public static class NamedThreadPool
{
    private static readonly Dictionary<string, INamedThread> _threads = new Dictionary<string, INamedThread>();

    /// <summary>
    /// Starts the work on the named thread; the task completes with the work's result or fault.
    /// </summary>
    public static Task<T> Run<T>(string name, Func<Task<T>> work)
    {
        var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        GetThread(name).Post(() =>
        {
            try
            {
                work().ContinueWith(t =>
                {
                    if (t.IsFaulted)
                        result.TrySetException(t.Exception!.InnerExceptions);
                    else if (t.IsCanceled)
                        result.TrySetCanceled();
                    else
                        result.TrySetResult(t.Result);
                }, TaskScheduler.Default);
            }
            catch (Exception e)
            {
                result.TrySetException(e);
            }
        });
        return result.Task;
    }

    /// <summary>
    /// Ends the named thread when it has nothing to do; a later Run makes a new one.
    /// </summary>
    public static void DisposeThreadIfIdle(string name)
    {
        lock (_threads)
        {
            if (_threads.TryGetValue(name, out var thread) && thread.IsIdle)
            {
                _threads.Remove(name);
                thread.Dispose();
            }
        }
    }

    private static INamedThread GetThread(string name)
    {
        lock (_threads)
        {
            if (!_threads.TryGetValue(name, out var thread))
            {
                _threads[name] = thread = new NamedThread(name);
            }

            return thread;
        }
    }
}
