/*
 * Disposable timer with an interval, a mode, start, stop and reset, whose ElapsedAction takes a
 * cancellation token and returns a task.
 */
namespace RenvaRex.Core.Services.Timers;

public interface ITimer : IDisposable
{
    [Obsolete]
    event EventHandler Elapsed;

    Func<CancellationToken, Task> ElapsedAction { get; set; }

    TimeSpan Interval { get; set; }

    void Start();

    void Stop();

    void Reset();
    TimerModes Mode { get; }

    bool IsRunning { get; }
}
