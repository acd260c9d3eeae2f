// Stand-in for MvvmCross (not served by NuGet here): the view dispatcher contract that navigation talks to.
using MvvmCross.Base;
using MvvmCross.ViewModels;

namespace MvvmCross.Views;

public interface IMvxViewDispatcher : IMvxMainThreadAsyncDispatcher
{
    Task<bool> ShowViewModel(MvxViewModelRequest request);

    Task<bool> ChangePresentation(MvxPresentationHint hint);
}
