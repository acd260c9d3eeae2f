/*
 * Obsolete throttle contract: set up with a configuration, invoke with typed arguments and a
 * token, clear it, and check IsRunning and the CurrentRun task.
 */
namespace RenvaRex.Core.Services.Timers;

[Obsolete("See Debouncer. Usage example can be found on SuggestionsSearchViewModelComponent")]
public interface IThrottleService
{
    bool IsRunning { get; }

    Task CurrentRun { get; }

    void Setup(ThrottleConfiguration configuration);

    void Invoke<T>(T args, CancellationToken cancellationToken);

    void Clear();
}
