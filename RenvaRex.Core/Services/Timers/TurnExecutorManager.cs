namespace RenvaRex.Core.Services.Timers;

/// <summary>
/// Runs turns one at a time over a shared state. Each session has its own state and cancellation;
/// opening a new session cancels the previous one, and its turns still wait for the running turn to
/// be released.
/// </summary>
public class TurnExecutorManager<TState> where TState : ITurnState, new()
{
    private readonly SemaphoreSlim _turnLock = new(1, 1);

    public TurnExecutorManager()
    {
        Current = new Session(this, CancellationToken.None);
    }

    /// <summary>
    /// The latest session; before the first NewSession it is an idle session with a fresh state.
    /// </summary>
    public Session Current { get; private set; }

    /// <summary>
    /// Starts a session tied to masterToken with a fresh state and cancels the previous one.
    /// </summary>
    public Session NewSession(CancellationToken masterToken)
    {
        var previous = Current;
        var session = new Session(this, masterToken);
        Current = session;
        previous?.Cancel();
        return session;
    }

    public class Session
    {
        private readonly TurnExecutorManager<TState> _manager;
        private readonly CancellationTokenSource _cancellationTokenSource;

        internal Session(TurnExecutorManager<TState> manager, CancellationToken masterToken)
        {
            _manager = manager;
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(masterToken);
            CurrentState = new TState();
        }

        public TState CurrentState { get; }

        public CancellationToken CancellationToken => _cancellationTokenSource.Token;

        /// <summary>
        /// Runs the initializer, which may be null, as the session's first turn.
        /// </summary>
        public async Task Initialize(Func<TState, CancellationToken, Task> initializer)
        {
            using var turn = await RequestTurnAsync();
            if (initializer != null)
            {
                await initializer(turn.State, turn.CancellationToken);
            }
        }

        /// <summary>
        /// Waits until no other turn runs. Disposing the returned turn lets the next one in.
        /// </summary>
        public async Task<Turn> RequestTurnAsync()
        {
            await _manager._turnLock.WaitAsync();
            return new Turn(CurrentState, this, () => _manager._turnLock.Release());
        }

        public async Task ExecuteAsync(Func<TState, CancellationToken, Task> action)
        {
            using var turn = await RequestTurnAsync();
            await action(turn.State, turn.CancellationToken);
        }

        internal void Cancel()
        {
            _cancellationTokenSource.Cancel();
        }
    }

    /// <summary>
    /// Exclusive access to a session's state until disposed.
    /// </summary>
    public sealed class Turn : IDisposable
    {
        private readonly Session _session;
        private Action _release;

        internal Turn(TState state, Session session, Action release)
        {
            State = state;
            _session = session;
            _release = release;
            CancellationToken = session?.CancellationToken ?? new CancellationToken(true);
        }

        public TState State { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Hands the session's lifetime to the caller: disposing the returned object cancels the
        /// session. The turn itself is still released by its own Dispose.
        /// </summary>
        public IDisposable Extend()
        {
            return new SessionEnd(_session);
        }

        public void Dispose()
        {
            Interlocked.Exchange(ref _release, null)?.Invoke();
        }

        private sealed class SessionEnd(Session session) : IDisposable
        {
            public void Dispose() => session?.Cancel();
        }
    }
}
