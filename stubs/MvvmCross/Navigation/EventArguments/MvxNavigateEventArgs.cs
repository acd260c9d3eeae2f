// Stand-in for MvvmCross (not served by NuGet here): the arguments of a navigation event; setting Cancel in WillNavigate or WillClose stops it.
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation.EventArguments;

public class MvxNavigateEventArgs : EventArgs, IMvxNavigateEventArgs
{
    public MvxNavigateEventArgs(NavigationMode mode, CancellationToken cancellationToken = default)
    {
        Mode = mode;
        CancellationToken = cancellationToken;
    }

    public MvxNavigateEventArgs(IMvxViewModel viewModel, NavigationMode mode, CancellationToken cancellationToken = default)
        : this(mode, cancellationToken)
    {
        ViewModel = viewModel;
    }

    public IMvxViewModel ViewModel { get; set; }

    public NavigationMode Mode { get; set; }

    public bool Cancel { get; set; }

    public CancellationToken CancellationToken { get; set; }
}
