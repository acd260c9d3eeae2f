/*
 * Hosts the activity screen as two tabs: a "you" tab backed by MyActivitiesTabViewModel and a
 * pending tab backed by ActivityPendingViewModel. Initialize builds both tabs and exposes them
 * through Pages, in a fixed order so that a PageIndex value maps to a tab. Prepare receives the
 * tab index to select, and moving back to index 0 asks the first tab to reload if it was cancelled
 * before. The public refresh commands only forward to the tab view models. Errors during
 * initialization are logged and shown as an alert, with its own message when there is no network.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
namespace RenvaRex.Core.ViewModels.Home.Activity
{
    public class ActivityHomeViewModel : BaseViewModel, IMvxViewModel<int>, IPageViewModel
    {
        private readonly IMediaOutbox _mediaOutboxService;
        /// <summary>
        /// Received through the constructor, but no member here uses it.
        /// </summary>
        private readonly IFAListErrorHandlingViewModelComponent _errorHandlingViewModelComponent;
        
        private readonly IMvxViewModelLoader _modelLoader;

        /// <summary>
        /// Kept separately from Pages so that the refresh methods and the PageIndex setter can
        /// reach the tab view models directly.
        /// </summary>
        private Page<MyActivitiesTabViewModel> _activityYouViewModel;
        private Page<ActivityPendingViewModel> _activityPendingViewModel;
        
        public IMvxCommand SettingCommand { get; }
        public IMvxCommand RefreshOutboxCommand { get; }
        public IMvxCommand RefreshMyActivitiesCommand { get; }

        private int _pageIndex = 0;
        public int PageIndex
        {
            get => _pageIndex;
            set
            {
                // This has to be computed before SetProperty runs, because _pageIndex already
                // equals value afterward and the check would always be false.
                bool wasPageChanged = value != _pageIndex;

                SetProperty(ref _pageIndex, value);

                if (wasPageChanged)
                {
                    if (value == 0)
                    {
                        // Every step is null-conditional because MvvmCross calls Prepare before
                        // Initialize, so this setter can run before the page exists, and the
                        // page's ViewModel may also be null.
                        _activityYouViewModel?.ViewModel?.ReloadIfPreviouslyCancelledCommand?.Execute();
                    }
                }
            }
        }
        
        private IReadOnlyList<Page> _pages;
        public IReadOnlyList<Page> Pages
        {
            get => _pages;
            set => SetProperty(ref _pages, value);
        }

        public ActivityHomeViewModel(
            ICoreServices coreServices,
            IMediaOutbox mediaOutboxService,
            IFAListErrorHandlingViewModelComponent errorHandlingViewModelComponent,
            IMvxViewModelLoader modelLoader)
            : base(coreServices)
        {
            _mediaOutboxService = mediaOutboxService;
            _errorHandlingViewModelComponent = errorHandlingViewModelComponent;
            _modelLoader = modelLoader;
            
            SettingCommand = new FAMvxCommand(
                () => NavigationService.Navigate<NotificationSettingViewModel>());
            
            RefreshOutboxCommand = new FAMvxAsyncCommand(
                async () => await UploadOutbox());
            
            RefreshMyActivitiesCommand = new FAMvxCommand(() => RefreshMyActivities());
            
            ViewName = Strings.Activities;
        }

        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();

                var request = new MvxViewModelInstanceRequest(typeof (MyActivitiesTabViewModel));
                var activityTabRequest = new MvxViewModelInstanceRequest(typeof (ActivityPendingViewModel));
                
                // Initialize tab details.
                _activityYouViewModel      = new Page <MyActivitiesTabViewModel>(Strings.You.ToUpper(), null, AliveToken);
                _activityPendingViewModel = new Page<ActivityPendingViewModel>(Strings.Pending.ToUpper(),  null, AliveToken);

                // List order fixes the tab indexes: index 0 is the "you" tab, which the PageIndex
                // setter checks for, and index 1 is the pending tab.
                Pages = new MvxObservableCollection<Page>
                {
                    _activityYouViewModel,
                    _activityPendingViewModel
                };
            }
            catch (Exception ex)
            {
                // Any failure while building the tabs ends up here, so Pages can stay null if the
                // exception happens before it is assigned.
                HandleException(ex);
            }
        }
        
        /// <summary>
        /// Requires Initialize to have completed, because the pending page and its ViewModel are
        /// dereferenced without null checks.
        /// </summary>
        public async Task UploadOutbox()
        {
            await _mediaOutboxService.Process(true);
            // Runs only after the outbox has finished processing, so the pending tab refreshes
            // against the state that results.
            _activityPendingViewModel.ViewModel.RefreshOutboxStatusCommand.Execute();
        }

        public void RefreshMyActivities()
        {
           _activityYouViewModel.ViewModel.RefreshCommand.Execute();
        }

        /// <summary>
        /// MvvmCross passes in the tab index that the caller wants selected, and the setter stores
        /// it before the tabs exist.
        /// </summary>
        public void Prepare(int selectedTabIndex)
        {
            PageIndex = selectedTabIndex;
        }
        
        public void HandleException(Exception ex)
        {
            Log.Exception(ex);

            // A NoNetworkConnectionException gets the no-network message; any other exception gets
            // the general server-error message under the same title.
            if (ex is NoNetworkConnectionException)
            {
                UserInteraction.ShowBootAsync(new() { Mode = BootAlertMode.Alert, Message = Strings.NoNetworkMessage, Title = Strings.OopsExclamationMark});
            }
            else
            {
                UserInteraction.ShowBootAsync(new() { Mode = BootAlertMode.Alert, Message = Strings.GeneralServerErrorMessage , Title = Strings.OopsExclamationMark});
            }
        }
    }
}
