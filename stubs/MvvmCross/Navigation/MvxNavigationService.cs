// Stand-in for MvvmCross (not served by NuGet here): navigation between view models.
using MvvmCross.IoC;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Navigation;

/// <summary>
/// Navigate creates the view model through the loader (which runs Prepare and starts
/// Initialize), raises WillNavigate (cancellable; the view model is already set), hands an
/// MvxViewModelInstanceRequest to the view dispatcher, waits for Initialize and raises
/// DidNavigate. Close hands an MvxClosePresentationHint to the dispatcher between WillClose
/// and DidClose. Without a dispatcher the view counts as shown or closed.
/// A navigation begun while another view model loads (in its Prepare, or its Initialize before
/// that first waits) is shown after that view model's view, so it shows on top of it, as on a
/// device, where the view of the first request is started before the second's.
/// </summary>
public class MvxNavigationService : IMvxNavigationService
{
    private static readonly AsyncLocal<Task> _showAfter = new();
    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<MvxViewModelRequest, TaskCompletionSource> _shows = new();

    public MvxNavigationService(IMvxViewModelLoader viewModelLoader, IMvxViewDispatcher viewDispatcher, IMvxIoCProvider iocProvider)
    {
        ViewModelLoader = viewModelLoader;
        ViewDispatcher = viewDispatcher;
        IocProvider = iocProvider;
    }

    public event EventHandler<IMvxNavigateEventArgs> WillNavigate;

    public event EventHandler<IMvxNavigateEventArgs> DidNavigate;

    public event EventHandler<IMvxNavigateEventArgs> WillClose;

    public event EventHandler<IMvxNavigateEventArgs> DidClose;

    protected IMvxViewModelLoader ViewModelLoader { get; }

    protected IMvxViewDispatcher ViewDispatcher { get; }

    protected IMvxIoCProvider IocProvider { get; }

    public virtual Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
    {
        var request = new MvxViewModelInstanceRequest(viewModel);
        Loading(request, () => ViewModelLoader.ReloadViewModel(viewModel, request, null));
        return Navigate(request, viewModel, presentationBundle, cancellationToken);
    }

    public virtual Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
    {
        var request = new MvxViewModelInstanceRequest(viewModel);
        Loading(request, () => ViewModelLoader.ReloadViewModel(viewModel, param, request, null));
        return Navigate(request, viewModel, presentationBundle, cancellationToken);
    }

    public virtual Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
    {
        var request = new MvxViewModelInstanceRequest(viewModelType);
        var viewModel = Loading(request, () => ViewModelLoader.LoadViewModel(request, null));
        request.ViewModelInstance = viewModel;
        return Navigate(request, viewModel, presentationBundle, cancellationToken);
    }

    public virtual Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
    {
        var request = new MvxViewModelInstanceRequest(viewModelType);
        var viewModel = Loading(request, () => ViewModelLoader.LoadViewModel(request, param, null));
        request.ViewModelInstance = viewModel;
        return Navigate(request, viewModel, presentationBundle, cancellationToken);
    }

    public virtual Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        where TViewModel : IMvxViewModel
    {
        return Navigate(typeof(TViewModel), presentationBundle, cancellationToken);
    }

    public virtual Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        where TViewModel : IMvxViewModel<TParameter>
    {
        return Navigate(typeof(TViewModel), param, presentationBundle, cancellationToken);
    }

    /// <summary>
    /// Runs the load of the request's view model; what it navigates to waits for this request's show.
    /// </summary>
    private static T Loading<T>(MvxViewModelRequest request, Func<T> load)
    {
        var outer = _showAfter.Value;
        var shown = _shows.GetValue(request, _ => new TaskCompletionSource());
        _showAfter.Value = shown.Task;
        try
        {
            return load();
        }
        catch
        {
            shown.TrySetResult();
            throw;
        }
        finally
        {
            _showAfter.Value = outer;
        }
    }

    protected virtual async Task<bool> Navigate(MvxViewModelRequest request, IMvxViewModel viewModel, IMvxBundle presentationBundle, CancellationToken cancellationToken)
    {
        var args = new MvxNavigateEventArgs(viewModel, NavigationMode.Show, cancellationToken);
        bool shown;
        try
        {
            WillNavigate?.Invoke(this, args);
            if (args.Cancel || cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            if (presentationBundle != null)
            {
                request.PresentationValues = presentationBundle.Data;
            }

            if (_showAfter.Value is { } earlier)
            {
                await earlier.ConfigureAwait(false);
            }

            shown = ViewDispatcher == null || await ViewDispatcher.ShowViewModel(request).ConfigureAwait(false);
        }
        finally
        {
            if (_shows.TryGetValue(request, out var done))
            {
                done.TrySetResult();
            }
        }

        if (!shown)
        {
            return false;
        }

        if (viewModel.InitializeTask?.Task != null)
        {
            await viewModel.InitializeTask.Task.ConfigureAwait(false);
        }

        DidNavigate?.Invoke(this, args);
        return true;
    }

    public virtual async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
    {
        var args = new MvxNavigateEventArgs(viewModel, NavigationMode.Close, cancellationToken);
        WillClose?.Invoke(this, args);
        if (args.Cancel || cancellationToken.IsCancellationRequested)
        {
            return false;
        }

        var closed = ViewDispatcher == null
                     || await ViewDispatcher.ChangePresentation(new MvxClosePresentationHint(viewModel)).ConfigureAwait(false);
        DidClose?.Invoke(this, args);
        return closed;
    }

    public virtual async Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default)
    {
        if (ViewDispatcher == null)
        {
            return true;
        }

        return await ViewDispatcher.ChangePresentation(hint).ConfigureAwait(false);
    }
}
