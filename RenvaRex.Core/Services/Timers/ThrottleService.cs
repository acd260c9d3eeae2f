namespace RenvaRex.Core.Services.Timers;

/// <summary>
/// Throttled search runner: each Invoke stores the newest arguments; a run waits, ticking every
/// Interval, until Timeout (SkipTimeout for arguments that ShouldSkip reports) has passed since the
/// last Invoke, then prepares, executes and reports success with those arguments. An Invoke that
/// arrives while a run executes cancels it and starts a new wait.
/// </summary>
[Obsolete("See Debouncer. Usage example can be found on SuggestionsSearchViewModelComponent")]
public class ThrottleService : IThrottleService
{
    private readonly object _lock = new();
    private ThrottleConfiguration _configuration;
    private object _args;
    private DateTime _lastInvokeUtc;
    private bool _waiting;
    private CancellationTokenSource _runCancellation;
    private Task _currentRun = Task.CompletedTask;

    /// <summary>
    /// True while a run waits or executes.
    /// </summary>
    public bool IsRunning
    {
        get
        {
            lock (_lock)
            {
                return _waiting || !_currentRun.IsCompleted;
            }
        }
    }

    public Task CurrentRun => _currentRun;

    public void Setup(ThrottleConfiguration configuration)
    {
        _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
    }

    public void Invoke<T>(T args, CancellationToken cancellationToken)
    {
        if (_configuration == null)
        {
            throw new InvalidOperationException("Setup was not called.");
        }

        lock (_lock)
        {
            _args = args;
            _lastInvokeUtc = DateTime.UtcNow;

            // A waiting run picks up the newest arguments when its time comes.
            if (_waiting)
            {
                return;
            }

            _runCancellation?.Cancel();
            _runCancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            _waiting = true;
            _currentRun = RunAsync(_runCancellation.Token);
        }
    }

    public void Clear()
    {
        lock (_lock)
        {
            _runCancellation?.Cancel();
            _runCancellation = null;
            _waiting = false;
            _args = null;
        }
    }

    private async Task RunAsync(CancellationToken cancellationToken)
    {
        var configuration = _configuration;
        object args;

        try
        {
            while (true)
            {
                await Task.Delay(Math.Max(1, configuration.Interval), cancellationToken);

                lock (_lock)
                {
                    var wait = configuration.ShouldSkip?.Invoke(_args) == true ? configuration.SkipTimeout : configuration.Timeout;
                    if ((DateTime.UtcNow - _lastInvokeUtc).TotalMilliseconds >= wait)
                    {
                        args = _args;
                        _waiting = false;
                        break;
                    }
                }
            }

            if (configuration.OnPrepare != null)
            {
                await configuration.OnPrepare(cancellationToken, args, true);
            }

            var succeeded = configuration.OnExecute != null && await configuration.OnExecute(cancellationToken, true);
            if (succeeded && !cancellationToken.IsCancellationRequested && configuration.OnSuccess != null)
            {
                await configuration.OnSuccess(cancellationToken, args);
            }
        }
        catch (OperationCanceledException)
        {
            // Cleared, replaced by a newer search, or cancelled by the caller.
        }
        catch (Exception ex)
        {
            if (configuration.OnError != null)
            {
                await configuration.OnError(ex);
            }
        }
        finally
        {
            if (cancellationToken.IsCancellationRequested)
            {
                lock (_lock)
                {
                    // Only the run that is still current may reset the waiting flag.
                    if (_runCancellation == null || _runCancellation.Token == cancellationToken)
                    {
                        _waiting = false;
                    }
                }
            }
        }
    }
}
