/*
 * Disposable debounced loading flag: Configure sets the callback and a delay that defaults to 2000
 * milliseconds.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IDebouncedLoadingState : IDisposable
{
    void Configure(Action<bool> setLoadingState, int delayMilliseconds = 2000);
    void TriggerLoadingState();
    void Cancel();
}
