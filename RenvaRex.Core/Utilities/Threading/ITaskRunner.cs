/*
 * Runs synchronous or asynchronous actions as tasks and supplies a delay task.
 */
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Threading;

public interface ITaskRunner
{
    Task Run(Action action);
    Task Run(Func<Task> action);
    Task Delay(int v);
}
