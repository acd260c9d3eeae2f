/*
 * Drives a screen that lists the user's Facebook friends who use the app, or shows a prompt asking
 * for Facebook permission when no token is cached. Prepare sets the mode and the prompt texts,
 * Initialize shows a single placeholder row, and each ViewAppeared calls
 * ConfigureFindFacebookFriendsScreenAsync, which either loads the friends or raises ShowMessage.
 * The _dataLoaded flag makes repeat appearances skip reloading, and OnAppWillEnterForeground
 * clears it so that returning to the foreground loads again. Mode decides whether followed anglers
 * are excluded, which prompt wording is used and whether an invite row ends the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Configurations;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Facebook;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.ExternalApps;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.Anglers.Utils;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Anglers
{
    public class FacebookAnglersViewModel : AnglerListViewModel
        , IMvxViewModel<FacebookAnglersViewModel.Parameters>
    {
        private IFacebookAnglersDataLoader _facebookAnglersDataLoader;
        private IListItemBuilder _listItemBuilder;
        /// <summary>
        /// Backs ShowMessage. It is set true when no token is cached, when loading fails, when the
        /// login is cancelled or when no friends are found, and set false once friends are found.
        /// </summary>
        private bool _showMessage;

        public bool ShowMessage
        {
            get => _showMessage;
            set => SetProperty(ref _showMessage, value);
        }

        public IFacebookService FacebookLogin { get; }
        public IMvxCommand InviteFacebookFriendsCommand { get; private set; }

        /// <summary>
        /// The title, message and button texts start as the permission prompt set in Prepare, and
        /// LoadDataIfNotLoadedAsync swaps them for the invite prompt when no friends are found.
        /// </summary>
        private string _title;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _message;

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        private string _mainButtonTitle;
        private string _secondButtonTitle;

        public string MainButtonTitle
        {
            get => _mainButtonTitle;
            set => SetProperty(ref _mainButtonTitle, value);
        }

        public string SecondButtonTitle
        {
            get => _secondButtonTitle;
            set => SetProperty(ref _secondButtonTitle, value);
        }

        /// <summary>
        /// Starts as the permission request and becomes InviteFacebookFriendsCommand when the
        /// friend list comes back empty.
        /// </summary>
        private IMvxCommand _mainButtonCommand;

        public IMvxCommand MainButtonCommand
        {
            get => _mainButtonCommand;
            set => SetProperty(ref _mainButtonCommand, value);
        }

        /// <summary>
        /// Set true as soon as a load starts, so overlapping calls from ViewAppeared and
        /// foregrounding run only one fetch. It is reset to false when the fetch throws or the app
        /// returns to the foreground.
        /// </summary>
        private bool _dataLoaded;
        /// <summary>
        /// Holds the last fetched friends and stays null until a fetch succeeds.
        /// </summary>
        private IList<AnglerSummaryModel> _anglersList;
        private IExternalAppsService _externalAppsService;
        private IBrandableCore _brandableCore;

        public FacebookAnglersViewModel(
            ICoreServices coreServices,
            IFacebookAnglersDataLoader facebookAnglersDataLoader,
            IListItemBuilder listItemBuilder,
            IFacebookService facebookLogin,
            IBrandableCore brandableCore,
            IExternalAppsService externalAppsService,
            ISharingMenu sharingMenu,
            IAnglersService anglersService,
            IFAPagesService fAPagesService,
            IShareMessageFactory shareMessageFactory,
            IPopupInviteFriends popupInviteFriends,
            IRetryableRestService retryableRest,
            IRetryableService retryable
            ) : base(coreServices, anglersService, fAPagesService, sharingMenu, shareMessageFactory, popupInviteFriends, retryableRest, retryable)
        {
            _facebookAnglersDataLoader = facebookAnglersDataLoader;
            _listItemBuilder = listItemBuilder;
            FacebookLogin = facebookLogin;
            _externalAppsService = externalAppsService;
            _shareMessageFactory = shareMessageFactory;
            _brandableCore = brandableCore;
            // The same command instance serves the invite row and the empty-state main button.
            InviteFacebookFriendsCommand = new FAMvxAsyncCommand(InviteFriends);
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Find Anglers - Facebook";
            ViewName = Strings.FindAnglers_FacebookTitle;
        }

        public void Prepare(Parameters parameters)
        {
            // SetMode runs first because the message below reads Mode.
            SetMode(parameters);
            Title = Strings.Permissions_FacebookPermissionsTitle;
            // Standard mode gets the find wording and any other mode gets the invite wording; both
            // insert the app name.
            Message = Mode == FindAnglersMode.Standard
                ? string.Format(Strings.Permissions_FacebookPermissionsFindMessage, _brandableCore.AppName)
                : string.Format(Strings.Permissions_FacebookPermissionsInviteMessage, _brandableCore.AppName);
            MainButtonTitle = Strings.Permissions_FacebookPermissionssMainButtonTitle;
            MainButtonCommand = new FAMvxAsyncCommand(AskForPermissionsOnFacebookAsync);
        }

        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();
                // The source is linked, so the placeholder switch stops when AliveToken is
                // cancelled.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                // A single placeholder row is shown first; LoadDataIfNotLoadedAsync later replaces
                // it by switching the whole list to the loaded rows.
                await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, _cancellationTokenSource.Token);
            }
            catch (Exception e)
            {
                Log.Exception(e);
                await ShowInlineError(e);
            }
        }

        public void OnAppWillEnterForeground()
        {
            // A screen that has not loaded yet is left alone here.
            if (!_dataLoaded)
            {
                return;
            }

            // Clearing the flag first lets LoadDataIfNotLoadedAsync fetch again instead of
            // returning early. Errors are logged and shown inline because nothing awaits this
            // task.
            _dataLoaded = false;
            ConfigureFindFacebookFriendsScreenAsync().FireAndForget(ex =>
               {
                   Log.Exception(ex);
                   ShowInlineError(ex).FireAndForget();
               }

               );
        }

        /// <summary>
        /// This is async void, so every exception must be caught here; no caller can observe it.
        /// </summary>
        public override async void ViewAppeared()
        {
            try
            {
                base.ViewAppeared();
                await ConfigureFindFacebookFriendsScreenAsync();
            }
            catch (Exception e)
            {
                Log.Exception(e);
                await ShowInlineError(e);
            }
        }

        public async Task ConfigureFindFacebookFriendsScreenAsync()
        {
            try
            {
                // With a cached token the friends are loaded; without one, ShowMessage reveals the
                // message panel.
                if (await FacebookLogin.HasCachedTokenAsync())
                {
                    await LoadDataIfNotLoadedAsync();
                }
                else
                {
                    ShowMessage = true;
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                // A failed load arrives here after LoadDataIfNotLoadedAsync has already shown an
                // inline error and rethrown, so the user also sees this alert and the panel.
                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Mode = BootAlertMode.Alert,
                    Message = Strings.GeneralAppErrorMessage,
                    Title = Strings.OopsExclamationMark
                });
                ShowMessage = true;
            }
        }

        private async Task LoadDataIfNotLoadedAsync()
        {
            if (_dataLoaded)
            {
                return;
            }

            // The flag is set before the first await, so a second call made during the fetch
            // returns at once.
            _dataLoaded = true;
            // Each load gets a fresh source linked to AliveToken, and its token is checked after
            // the fetch.
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
            try
            {
                // Standard mode passes true to exclude followed anglers. The second argument is
                // the group id if a group is set, otherwise the page id, otherwise null.
                _anglersList = await _facebookAnglersDataLoader.GetFacebookFriendsInRenvaRex(Mode == FindAnglersMode.Standard, Group?.Id ?? FAPage?.Id, _cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                // Resetting the flag lets a later appearance or foregrounding retry. Rethrowing
                // lets ConfigureFindFacebookFriendsScreenAsync show its alert.
                _dataLoaded = false;
                await ShowInlineError(ex);
                throw;
            }

            // If the token was cancelled during the fetch, the rows are left unchanged and
            // _dataLoaded stays true.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            var items = new MvxObservableCollection<IFAItem>();
            if (_anglersList.Any())
            {
                ShowMessage = false;
                // The header is formatted with the friend count and the app name; for example, 3
                // friends gives a title built from 3.
                items.Add(new FAListHeaderItem
                {
                    Title = string.Format(Strings.FindAnglers_ListTitleNumberOfFacebookFriends, _anglersList.Count, _brandableCore.AppName)
                });
                foreach (var angler in _anglersList)
                {
                    // Each friend row is wired to the base class's invite, follow and make-admin
                    // commands.
                    items.Add(_listItemBuilder.BuildDataItem(
                        angler,
                        Mode,
                        InviteToGroupCommand,
                        FollowCommand,
                        MakePageAdminCommand
                        ));
                }
            }
            else
            {
                // When the list is empty, the panel switches to the invite prompt. These updates
                // are posted to the main thread, and RaiseCanExecuteChanged refreshes the newly
                // assigned command.
                InvokeOnMainThread(() =>
               {
                   ShowMessage = true;
                   Title = Strings.NoFacebookFriendsAvailable;
                   Message = Strings.AddSomeFishingBudiesToYourFacebookFriendsListAndInviteThemToRenvaRex;
                   MainButtonTitle = Strings.InviteFacebookFriends;
                   MainButtonCommand = InviteFacebookFriendsCommand;
                   MainButtonCommand?.RaiseCanExecuteChanged();
               });
            }

            // Only Standard mode appends the invite row, either after the friends or alone when
            // none were found.
            if (Mode == FindAnglersMode.Standard)
            {
                items.Add(new FAListCommandItem
                {
                    Title = Strings.InviteFacebookFriends,
                    ActionCommand = InviteFacebookFriendsCommand
                });
            }

            // One switch replaces the placeholder or the previous rows. For example, Standard mode
            // with 2 friends gives a header, 2 friend rows and the invite row, which is 4 items.
            await Items.SwitchToAsync(items.ToList(), _cancellationTokenSource.Token);
        }

        private async Task AskForPermissionsOnFacebookAsync()
        {
            try
            {
                var result = await FacebookLogin.LogInWithReadPermissionsAsync(RenvaRexConfiguration.FacebookReadPermissions);
                // Only invite-friends permissions denied in this login count, and any one of them
                // sets the preference.
                var deniedInviteFriendsPermissions = RenvaRexConfiguration.FacebookInviteFriendsPermissions.Intersect(result.RecentlyDeniedPermissions);
                Preferences.HasDeniedFacebookPermissions = deniedInviteFriendsPermissions.Any();
            }
            catch (TaskCanceledException)
            {
                // A cancelled login keeps the prompt visible.
                ShowMessage = true;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                await ShowInlineError(ex);
            }
        }

        private async Task InviteFriends()
        {
            try
            {
                // The invite is recorded before sharing. If no Facebook sharing action is
                // returned, the null-conditional invoke does nothing.
                _popupInviteFriends.ProcessUserInvitedFriend();
                var sharingAction = _externalAppsService.GetOpenForSharingImpl(ExternalAppIds.Facebook);
                var message = _shareMessageFactory.GetAddFriendsMessage();
                sharingAction?.Invoke(message);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                await ShowInlineError(ex);
            }
        }

        /// <summary>
        /// Hides the base Parameters name. The optional group or page supplies the id that filters
        /// the fetch.
        /// </summary>
        public new class Parameters : AnglerListViewModel.IAnglerListParameters
        {
            public IReadonlyGroup Group { get; set; }
            public IReadonlyFAPage FAPage { get; set; }
        }
    }
}
