/*
 * Hands out a new executor on each call with nothing cached, so separate callers never share a
 * turn lock, a session or debounce timing.
 */
namespace RenvaRex.Core.Services.Timers;

/// <summary>
/// Creates a fresh executor on every call.
/// </summary>
public class TurnExecutorFactory : ITurnExecutorFactory
{
    public TurnExecutorManager<TState> NewExecutorManager<TState>() where TState : ITurnState, new()
        => new();

    public ITurnExecutorWithDebouncer<TState> NewExecutorManagerWithDebouncer<TState>() where TState : ITurnState, new()
        => new TurnExecutorWithDebouncer<TState>();

    /// <summary>
    /// Same as NewExecutorManagerWithDebouncer with SimpleState as the state.
    /// </summary>
    public ITurnExecutorWithDebouncer<SimpleState> NewSimpleDebouncer()
        => new TurnExecutorWithDebouncer<SimpleState>();
}
