/*
 * Interval is 0 and so the default; OneShot is 1.
 */
namespace RenvaRex.Core.Services.Timers;

public enum TimerModes
{
    Interval,
    OneShot,
}
