// Stand-in for MvvmCross (not served by NuGet here): a request with a value that a view model raises and its view handles.
using MvvmCross.Base;

namespace MvvmCross.ViewModels;

public class MvxInteraction<T> : IMvxInteraction<T>
{
    public event EventHandler<MvxValueEventArgs<T>> Requested;

    public void Raise(T request)
    {
        Requested?.Invoke(this, new MvxValueEventArgs<T>(request));
    }
}
