using RenvaRex.Core.Services.Timers.Debouncer;

namespace RenvaRex.Core.Services.Timers;

/// <summary>
/// Debounces requests over a TurnExecutorManager: every run request supersedes the ones still
/// waiting, and the request that survives its wait opens a new session with a fresh state.
/// </summary>
public class TurnExecutorWithDebouncer<TState> : ITurnExecutorWithDebouncer<TState> where TState : ITurnState, new()
{
    /// <summary>
    /// Wait of a Delayed request before it runs.
    /// </summary>
    public static readonly TimeSpan DebounceDelay = TimeSpan.FromMilliseconds(500);

    private readonly TurnExecutorManager<TState> _executorManager = new();
    private readonly object _sync = new();
    private CancellationTokenSource _pendingRequest;
    private DateTime _lastRunUtc = DateTime.MinValue;

    public TState CurrentState => _executorManager.Current.CurrentState;

    /// <summary>
    /// True once a run request has opened a session.
    /// </summary>
    public bool IsInitialized { get; private set; }

    public IBuilder RequestBuilder() => new Builder(this);

    private async Task<TurnExecutorManager<TState>.Turn> RunAsync(ExecutionTime executionTime, TimeSpan? extraDelay, TimeSpan? minimumInterval, CancellationToken masterToken)
    {
        var request = new CancellationTokenSource();
        lock (_sync)
        {
            _pendingRequest?.Cancel();
            _pendingRequest = request;
        }

        if (executionTime == ExecutionTime.Delayed)
        {
            var delay = DebounceDelay + (extraDelay ?? TimeSpan.Zero);
            var untilMinimumInterval = (minimumInterval ?? TimeSpan.Zero) - (DateTime.UtcNow - _lastRunUtc);
            if (untilMinimumInterval > delay)
            {
                delay = untilMinimumInterval;
            }

            using var wait = CancellationTokenSource.CreateLinkedTokenSource(request.Token, masterToken);
            try
            {
                await Task.Delay(delay, wait.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
        }

        lock (_sync)
        {
            if (request.IsCancellationRequested || masterToken.IsCancellationRequested)
            {
                // Superseded or abandoned: the caller gets a turn that is already cancelled.
                return new TurnExecutorManager<TState>.Turn(new TState(), null, null);
            }

            _pendingRequest = null;
            _lastRunUtc = DateTime.UtcNow;
            IsInitialized = true;
        }

        var session = _executorManager.NewSession(masterToken);
        return await session.RequestTurnAsync().ConfigureAwait(false);
    }

    public interface IBuilder
    {
        IBuilder SetExecutionTime(ExecutionTime executionTime);

        /// <summary>
        /// Added to the debounce wait of a Delayed request; null adds nothing.
        /// </summary>
        IBuilder SetExtraDelay(TimeSpan? extraDelay);

        /// <summary>
        /// A Delayed request waits at least this long after the previous run started.
        /// </summary>
        IBuilder SetMininumInterval(TimeSpan minimumInterval);

        /// <summary>
        /// Waits as configured, then opens a new session and returns its first turn.
        /// </summary>
        Task<TurnExecutorManager<TState>.Turn> RunAsync(CancellationToken masterToken);

        /// <summary>
        /// Takes a turn on the current session without waiting or superseding anything.
        /// </summary>
        Task<TurnExecutorManager<TState>.Turn> RunOnCurrentSessionAsync();
    }

    private class Builder(TurnExecutorWithDebouncer<TState> owner) : IBuilder
    {
        private ExecutionTime _executionTime = ExecutionTime.Delayed;
        private TimeSpan? _extraDelay;
        private TimeSpan? _minimumInterval;

        public IBuilder SetExecutionTime(ExecutionTime executionTime)
        {
            _executionTime = executionTime;
            return this;
        }

        public IBuilder SetExtraDelay(TimeSpan? extraDelay)
        {
            _extraDelay = extraDelay;
            return this;
        }

        public IBuilder SetMininumInterval(TimeSpan minimumInterval)
        {
            _minimumInterval = minimumInterval;
            return this;
        }

        public Task<TurnExecutorManager<TState>.Turn> RunAsync(CancellationToken masterToken)
            => owner.RunAsync(_executionTime, _extraDelay, _minimumInterval, masterToken);

        public Task<TurnExecutorManager<TState>.Turn> RunOnCurrentSessionAsync()
            => owner._executorManager.Current.RequestTurnAsync();
    }
}
