using System;

namespace RenvaRex.Core.Utilities.Threading;

/// <summary>
/// Runs posted actions on its own named thread; disposing it ends that thread.
/// </summary>
public interface INamedThread : IDisposable
{
    /// <summary>
    /// Is the queue empty and not finished yet
    /// </summary>
    bool IsIdle { get; }

    /// <summary>
    /// Adds action to the queue
    /// </summary>
    /// <param name="action">Action to be enqueued</param>
    void Post(Action action);
}
