// Stand-in for MvvmCross (not served by NuGet here): what a navigation event is about.
namespace MvvmCross.Navigation.EventArguments;

public enum NavigationMode
{
    Show,
    Close
}
