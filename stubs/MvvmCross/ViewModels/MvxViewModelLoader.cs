// Stand-in for MvvmCross (not served by NuGet here): creates view models through IoC and runs their lifecycle.
using MvvmCross.IoC;
using MvvmCross.Navigation.EventArguments;

namespace MvvmCross.ViewModels;

/// <summary>
/// Constructs the view model with constructor injection (an instance request hands back its
/// instance), then runs ReloadState (saved state only), Start, Prepare, Prepare(parameter) and
/// starts Initialize as InitializeTask. Stops early when the navigation args are cancelled.
/// </summary>
public class MvxViewModelLoader : IMvxViewModelLoader
{
    private readonly IMvxIoCProvider _iocProvider;

    /// <summary>
    /// Takes the IoC provider and constructs view models itself, whereas MvvmCross's loader takes a
    /// locator collection and leaves construction to the matching locator.
    /// </summary>
    public MvxViewModelLoader(IMvxIoCProvider iocProvider)
    {
        _iocProvider = iocProvider;
    }

    public virtual IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
    {
        var viewModel = CreateViewModel(request);
        RunViewModelLifecycle(viewModel, savedState, navigationArgs);
        return viewModel;
    }

    public virtual IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
    {
        var viewModel = CreateViewModel(request);
        RunViewModelLifecycle(viewModel, param, savedState, navigationArgs);
        return viewModel;
    }

    public virtual IMvxViewModel ReloadViewModel(IMvxViewModel viewModel, MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
    {
        RunViewModelLifecycle(viewModel, savedState, navigationArgs);
        return viewModel;
    }

    public virtual IMvxViewModel ReloadViewModel<TParameter>(IMvxViewModel viewModel, TParameter param, MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
    {
        RunViewModelLifecycle(viewModel, param, savedState, navigationArgs);
        return viewModel;
    }

    protected virtual IMvxViewModel CreateViewModel(MvxViewModelRequest request)
    {
        if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
        {
            return instanceRequest.ViewModelInstance;
        }

        // A failing construction throws its own exception here, unlike MvvmCross, which wraps it
        // in an MvxException naming the view model type.
        var viewModel = (IMvxViewModel)_iocProvider.IoCConstruct(request.ViewModelType);
        if (request is MvxViewModelInstanceRequest emptyInstanceRequest)
        {
            emptyInstanceRequest.ViewModelInstance = viewModel;
        }

        return viewModel;
    }

    protected virtual void RunViewModelLifecycle(IMvxViewModel viewModel, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs)
    {
        if (!RunStartAndPrepare(viewModel, savedState, navigationArgs))
        {
            return;
        }

        viewModel.InitializeTask = MvxNotifyTask.Create(() => viewModel.Initialize());
    }

    protected virtual void RunViewModelLifecycle<TParameter>(IMvxViewModel viewModel, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs)
    {
        if (!RunStartAndPrepare(viewModel, savedState, navigationArgs))
        {
            return;
        }

        if (viewModel is IMvxViewModel<TParameter> parameterViewModel)
        {
            parameterViewModel.Prepare(param);
            if (navigationArgs?.Cancel == true)
            {
                return;
            }
        }

        viewModel.InitializeTask = MvxNotifyTask.Create(() => viewModel.Initialize());
    }

    /// <summary>
    /// Exceptions from ReloadState, Start or Prepare pass through unwrapped in this stub, unlike
    /// MvvmCross, which wraps lifecycle failures in an MvxException.
    /// </summary>
    private static bool RunStartAndPrepare(IMvxViewModel viewModel, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs)
    {
        if (navigationArgs?.Cancel == true)
        {
            return false;
        }

        if (savedState != null)
        {
            viewModel.ReloadState(savedState);
            if (navigationArgs?.Cancel == true)
            {
                return false;
            }
        }

        viewModel.Start();
        if (navigationArgs?.Cancel == true)
        {
            return false;
        }

        viewModel.Prepare();
        return navigationArgs?.Cancel != true;
    }
}
