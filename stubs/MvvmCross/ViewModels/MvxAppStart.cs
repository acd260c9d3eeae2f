// Stand-in for MvvmCross (not served by NuGet here): the app start base.
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels;

/// <summary>
/// StartAsync runs once (until ResetStart): App.Startup, then NavigateToFirstViewModel.
/// </summary>
public abstract class MvxAppStart : IMvxAppStart
{
    private int _startHasCommenced;

    protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
    {
        Application = application;
        NavigationService = navigationService;
    }

    protected IMvxApplication Application { get; }

    protected IMvxNavigationService NavigationService { get; }

    public virtual bool IsStarted => _startHasCommenced != 0;

    /// <summary>
    /// Blocks until the first view model is shown and initialised.
    /// </summary>
    public void Start(object hint = null)
    {
        StartAsync(hint).GetAwaiter().GetResult();
    }

    public async Task StartAsync(object hint = null)
    {
        if (Interlocked.CompareExchange(ref _startHasCommenced, 1, 0) == 1)
        {
            return;
        }

        var applicationHint = await ApplicationStartup(hint).ConfigureAwait(false);
        await NavigateToFirstViewModel(applicationHint).ConfigureAwait(false);
    }

    protected virtual async Task<object> ApplicationStartup(object hint = null)
    {
        await Application.Startup().ConfigureAwait(false);
        return hint;
    }

    protected abstract Task NavigateToFirstViewModel(object hint = null);

    public virtual void ResetStart()
    {
        Reset();
        Interlocked.Exchange(ref _startHasCommenced, 0);
    }

    protected virtual void Reset()
    {
        Application.Reset();
    }
}
