/*
 * Builds a timer; by default it uses Interval mode, does not start at once and does not run on the
 * main thread.
 */
namespace RenvaRex.Core.Services.Timers;

public interface ITimerFactory
{
    ITimer Create(TimeSpan timeout, TimerModes mode = TimerModes.Interval, bool startIMediately = false, bool runOnMainThread = false);
}
