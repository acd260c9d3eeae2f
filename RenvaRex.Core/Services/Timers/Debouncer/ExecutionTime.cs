namespace RenvaRex.Core.Services.Timers.Debouncer;

/// <summary>
/// When a debounced request runs: Now at once, Delayed after the debounce wait, during which a
/// newer request supersedes it.
/// </summary>
public enum ExecutionTime
{
    Now,
    Delayed,
}
