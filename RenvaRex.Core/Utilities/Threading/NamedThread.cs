using System;
using System.Collections.Concurrent;
using System.Threading;

namespace RenvaRex.Core.Utilities.Threading;

/// <summary>
/// A background thread with the given name that runs the posted actions one after another, in
/// the order they were posted. A failing action is logged and the next one runs.
/// </summary>
public class NamedThread : INamedThread
{
    private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
    private int _running;

    public NamedThread(string name)
    {
        var thread = new Thread(Run) { Name = name, IsBackground = true };
        thread.Start();
    }

    public bool IsIdle => Volatile.Read(ref _running) == 0;

    public void Post(Action action)
    {
        Interlocked.Increment(ref _running);
        _queue.Add(() =>
        {
            try
            {
                action();
            }
            finally
            {
                Interlocked.Decrement(ref _running);
            }
        });
    }

    public void Dispose()
    {
        _queue.CompleteAdding();
    }

    private void Run()
    {
        foreach (var action in _queue.GetConsumingEnumerable())
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                RenvaRexLogger.Instance.Exception(e);
            }
        }
    }
}
