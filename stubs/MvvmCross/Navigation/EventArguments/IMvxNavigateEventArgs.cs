// Stand-in for MvvmCross (not served by NuGet here): the arguments of a navigation event.
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation.EventArguments;

public interface IMvxNavigateEventArgs
{
    IMvxViewModel ViewModel { get; set; }

    NavigationMode Mode { get; set; }

    bool Cancel { get; set; }

    CancellationToken CancellationToken { get; set; }
}
