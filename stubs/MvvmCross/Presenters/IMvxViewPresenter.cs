// Stand-in for MvvmCross (not served by NuGet here): the presenter contract that a platform host implements.
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters;

/// <summary>
/// Shows the view for a request (the request carries the view model instance), closes the
/// view of a view model, and applies any other presentation hint.
/// </summary>
public interface IMvxViewPresenter
{
    Task<bool> Show(MvxViewModelRequest request);

    Task<bool> Close(IMvxViewModel viewModel);

    Task<bool> ChangePresentation(MvxPresentationHint hint);
}
