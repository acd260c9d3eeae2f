// Stand-in for MvvmCross (not served by NuGet here): a request that a view model raises and its view handles.
namespace MvvmCross.ViewModels;

public interface IMvxInteraction
{
    event EventHandler Requested;
}
