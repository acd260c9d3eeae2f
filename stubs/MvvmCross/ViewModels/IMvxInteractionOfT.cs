// Stand-in for MvvmCross (not served by NuGet here): a request with a value that a view model raises and its view handles.
using MvvmCross.Base;

namespace MvvmCross.ViewModels;

public interface IMvxInteraction<T>
{
    event EventHandler<MvxValueEventArgs<T>> Requested;
}
