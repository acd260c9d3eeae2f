using System;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using RenvaRex.Core.CustomMvx;

namespace RenvaRex.Droid.Common.CustomMvx
{
    /// <summary>
    /// Tells which screen the Android presenter shows now, and the view model type the navigation
    /// asked for last (recorded as each navigation starts, before its page is shown). Until a
    /// navigation is seen, the last asked for is the one shown.
    /// </summary>
    public class CurrentViewModelPresenter : ICurrentViewModelPresenter
    {
        private readonly IMvxAndroidViewPresenter _presenter;
        private Type _lastInvokedViewModel;

        public CurrentViewModelPresenter(IMvxAndroidViewPresenter presenter, IMvxNavigationService navigationService)
        {
            _presenter = presenter;
            navigationService.WillNavigate += NavigationService_WillNavigate;
        }

        public IMvxViewModel CurrentViewModel => (_presenter as MvxAndroidViewPresenter)?.CurrentViewModel;

        public Type LastInvokedViewModel => _lastInvokedViewModel ?? CurrentViewModel?.GetType();

        private void NavigationService_WillNavigate(object sender, IMvxNavigateEventArgs e)
        {
            if (e?.ViewModel != null)
            {
                _lastInvokedViewModel = e.ViewModel.GetType();
            }
        }
    }
}
