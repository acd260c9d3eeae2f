// Stand-in for MvvmCross (not served by NuGet here): a request that a view model raises and its view handles.
namespace MvvmCross.ViewModels;

public class MvxInteraction : IMvxInteraction
{
    public event EventHandler Requested;

    public void Raise()
    {
        Requested?.Invoke(this, EventArgs.Empty);
    }
}
