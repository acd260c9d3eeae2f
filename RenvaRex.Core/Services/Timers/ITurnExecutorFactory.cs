/*
 * Makes turn executors for any state type that has a parameterless constructor, with or without a
 * debouncer; NewSimpleDebouncer fixes the state type to SimpleState.
 */
namespace RenvaRex.Core.Services.Timers;

public interface ITurnExecutorFactory
{
    TurnExecutorManager<TState> NewExecutorManager<TState>() where TState : ITurnState, new();
    ITurnExecutorWithDebouncer<TState> NewExecutorManagerWithDebouncer<TState>() where TState : ITurnState, new();

    ITurnExecutorWithDebouncer<SimpleState> NewSimpleDebouncer();
}
