// Stand-in for MvvmCross (not served by NuGet here): the navigation service contract.
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation;

public interface IMvxNavigationService
{
    event EventHandler<IMvxNavigateEventArgs> WillNavigate;

    event EventHandler<IMvxNavigateEventArgs> DidNavigate;

    event EventHandler<IMvxNavigateEventArgs> WillClose;

    event EventHandler<IMvxNavigateEventArgs> DidClose;

    /// <summary>
    /// Unlike MvvmCross's contract, this stub has no path-based Navigate(string) or CanNavigate
    /// overloads.
    /// </summary>
    Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);

    Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);

    Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);

    Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);

    Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        where TViewModel : IMvxViewModel;

    Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        where TViewModel : IMvxViewModel<TParameter>;

    Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default);

    Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default);
}
