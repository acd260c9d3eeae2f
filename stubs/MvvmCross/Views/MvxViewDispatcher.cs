// Stand-in for MvvmCross (not served by NuGet here): the view dispatcher that forwards to the presenter.
using MvvmCross.Base;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;

namespace MvvmCross.Views;

/// <summary>
/// Also the main-thread dispatcher (inline unless a host overrides it). Forwards Show to the
/// presenter, a close hint to presenter.Close and any other hint to presenter.ChangePresentation;
/// without a presenter each call succeeds and does nothing.
/// </summary>
public class MvxViewDispatcher : MvxMainThreadAsyncDispatcher, IMvxViewDispatcher
{
    public MvxViewDispatcher(IMvxViewPresenter presenter)
    {
        Presenter = presenter;
    }

    public IMvxViewPresenter Presenter { get; }

    public virtual async Task<bool> ShowViewModel(MvxViewModelRequest request)
    {
        if (Presenter == null)
        {
            return true;
        }

        var shown = false;
        await ExecuteOnMainThreadAsync(async () => shown = await Presenter.Show(request).ConfigureAwait(false), false).ConfigureAwait(false);
        return shown;
    }

    public virtual async Task<bool> ChangePresentation(MvxPresentationHint hint)
    {
        if (Presenter == null)
        {
            return true;
        }

        var changed = false;
        await ExecuteOnMainThreadAsync(async () =>
        {
            changed = hint is MvxClosePresentationHint closeHint
                ? await Presenter.Close(closeHint.ViewModelToClose).ConfigureAwait(false)
                : await Presenter.ChangePresentation(hint).ConfigureAwait(false);
        }, false).ConfigureAwait(false);
        return changed;
    }
}
