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
/// </summary>
public class MvxNavigationService : IMvxNavigationService
{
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
        ViewModelLoader.ReloadViewModel(viewModel, request, null);
        return Navigate(request, viewModel, presentationBundle, cancellationToken);
    }

    public virtual Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
    {
        var request = new MvxViewModelInstanceRequest(viewModel);
        ViewModelLoader.ReloadViewModel(viewModel, param, request, null);
        return Navigate(request, viewModel, presentationBundle, cancellationToken);
    }

    public virtual Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
    {
        var request = new MvxViewModelInstanceRequest(viewModelType);
        var viewModel = ViewModelLoader.LoadViewModel(request, null);
        request.ViewModelInstance = viewModel;
        return Navigate(request, viewModel, presentationBundle, cancellationToken);
    }

    public virtual Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
    {
        var request = new MvxViewModelInstanceRequest(viewModelType);
        var viewModel = ViewModelLoader.LoadViewModel(request, param, null);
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

    protected virtual async Task<bool> Navigate(MvxViewModelRequest request, IMvxViewModel viewModel, IMvxBundle presentationBundle, CancellationToken cancellationToken)
    {
        var args = new MvxNavigateEventArgs(viewModel, NavigationMode.Show, cancellationToken);
        WillNavigate?.Invoke(this, args);
        if (args.Cancel || cancellationToken.IsCancellationRequested)
        {
            return false;
        }

        if (presentationBundle != null)
        {
            request.PresentationValues = presentationBundle.Data;
        }

        var shown = ViewDispatcher == null || await ViewDispatcher.ShowViewModel(request).ConfigureAwait(false);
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
