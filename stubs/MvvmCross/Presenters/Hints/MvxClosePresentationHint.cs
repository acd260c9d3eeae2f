// Stand-in for MvvmCross (not served by NuGet here): the hint that closes a view model's view.
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters.Hints;

public class MvxClosePresentationHint : MvxPresentationHint
{
    public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
    {
        ViewModelToClose = viewModelToClose;
    }

    public IMvxViewModel ViewModelToClose { get; private set; }
}
