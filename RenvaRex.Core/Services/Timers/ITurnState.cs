/*
 * Two flags that report whether a turn's execution has started and whether it has ended.
 */
namespace RenvaRex.Core.Services.Timers;

public interface ITurnState
{
    bool ExecutionStarted { get; }

    bool ExecutionEnded { get; }
}
