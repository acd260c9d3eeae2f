using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Threading;

/// <summary>
/// Starts work on the thread pool and waits with real delays.
/// </summary>
public class TaskRunner : ITaskRunner
{
    public Task Run(Action action) => Task.Run(action);

    public Task Run(Func<Task> action) => Task.Run(action);

    /// <summary>
    /// Waits the given number of milliseconds.
    /// </summary>
    public Task Delay(int v) => Task.Delay(v);
}
