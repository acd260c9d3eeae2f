// Stand-in for MvvmCross (not served by NuGet here): the view model loader contract.
using MvvmCross.Navigation.EventArguments;

namespace MvvmCross.ViewModels;

public interface IMvxViewModelLoader
{
    IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);

    IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);

    IMvxViewModel ReloadViewModel(IMvxViewModel viewModel, MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);

    IMvxViewModel ReloadViewModel<TParameter>(IMvxViewModel viewModel, TParameter param, MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);
}
