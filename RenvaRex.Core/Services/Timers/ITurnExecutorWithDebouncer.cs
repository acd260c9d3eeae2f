/*
 * Exposes the current state, an initialized flag and a request builder, over a state type that
 * new() can create.
 */
namespace RenvaRex.Core.Services.Timers;

public interface ITurnExecutorWithDebouncer<TState> where TState: ITurnState, new()
{
    TState CurrentState { get; }

    bool IsInitialized { get; }

    TurnExecutorWithDebouncer<TState>.IBuilder RequestBuilder();
}
