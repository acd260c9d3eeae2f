/*
 * Runs the notification settings screen. It loads settings from the push notification manager into
 * a shared settings state and turns each section into list items through the item builder. A
 * warning row is kept at the top of the list while platform push is off, or while mobile
 * notifications are active but the device is not registered. Selecting an item opens a communities
 * or details screen, and Done posts the current settings with retries, then closes. A messenger
 * subscription refreshes every item when settings change elsewhere, and the state is saved to and
 * restored from the bundle.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.PushNotifications;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Notifications;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Home.Activity.Items;
using RenvaRex.Core.ViewModels.Home.Activity.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Home.Activity
{
    public class NotificationSettingViewModel : BaseNotificationSettingsViewModel
    {
        private MvxSubscriptionToken _notificationSettingsUpdatedToken;
        private readonly IPlatformPushNotifications _platformPushNotifications;
        /// <summary>
        /// One warning item is reused for the whole lifetime, so the insert and remove calls below
        /// always refer to the same instance, and a text change reaches a row already shown.
        /// </summary>
        private NotificationSettingsWarningListItem _notificationSettingsWarningListItem = new NotificationSettingsWarningListItem();

        protected override IEnumerable<NotificationSettingSection> Sections => _notificationSettingsState.NotificationSettings.Sections;
        
        protected INotificationSettingsModel CurrentSettings => _notificationSettingsState.NotificationSettings;

        /// <summary>
        /// Drives the pending-registration warning; it is false until settings exist, then true
        /// only when the device is unregistered while mobile notifications are active.
        /// </summary>
        public bool IsMobileNotRegisteredButActive => CurrentSettings != null &&
            !CurrentSettings.IsMobileRegistered &&
            CurrentSettings.AreMobileNotificationsActive;

        public bool ArePlatformPushNotificationsDisabled => !_platformPushNotifications.ArePushNotificationsEnabled;

        public MvxNotifyTask LoadTask { get; set; }

        public IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }

        /// <summary>
        /// Holds the name of the settings state as the bundle key this view model restores.
        /// </summary>
        protected override IList<string> BundleKeys { get; set;} = new List<string> { nameof(NotificationSettingsState) };

        public NotificationSettingViewModel(
            ICoreServices coreServices,
            IPushNotificationManager pushNotificationManager,
            INotificationSettingsState notificationSettingsState,
            INotificationSettingsItemBuilder itemBuilder,
            IMessageViewModelComponent messageViewModelComponent,
            IRetryableService retryableService,
            IPlatformPushNotifications platformPushNotifications) : base(coreServices, itemBuilder, messageViewModelComponent, notificationSettingsState, retryableService, pushNotificationManager)
        {
            _platformPushNotifications = platformPushNotifications;

            // Resets the shared state's State value on every construction, as Done does after a
            // successful post.
            _notificationSettingsState.State = null;

            ItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(ItemSelected);

            ViewName = Strings.NotificationSettings;
            // The token is kept so ViewDestroy can dispose it; the callback runs on the main
            // thread.
            _notificationSettingsUpdatedToken = Messenger.SubscribeOnMainThread<NotificationsSettingsUpdatedMessage>(_ => OnNotificationsSettingsUpdated());
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            MessageViewModelComponent.Initialize(this);
            // LoadTask has a plain setter, so the change must be raised by hand for the view to
            // bind to the new task.
            LoadTask = MvxNotifyTask.Create(LoadDataAsync);
            await RaisePropertyChanged(() => LoadTask);
        }

        /// <summary>
        /// Rechecks the warning each time the view appears, since push permission can change while
        /// the screen is hidden; it is skipped until settings are loaded, so the warning is not
        /// placed before the list is built.
        /// </summary>
        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            if (CurrentSettings != null)
            {
                await SetupWarningMessageAsync();
            }
        }

        /// <summary>
        /// Same recheck when the app returns to the foreground.
        /// </summary>
        public async void OnAppWillEnterForeground()
        {
            if (CurrentSettings != null)
            {
                await SetupWarningMessageAsync();
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // The subscription is dropped only when the view is finishing, so a view that is torn
            // down but kept alive still receives updates.
            if (viewFinishing)
            {
                _notificationSettingsUpdatedToken?.Dispose();
                _notificationSettingsUpdatedToken = null;
            }
        }

        protected override async Task LoadDataAsync()
        {
            try
            {
                // Fetching and list building happen only when the state holds no settings;
                // otherwise the existing items are kept.
                if (CurrentSettings == null)
                {
                    var settings = await _pushNotificationManager.GetSettings();

                    // Stores the fetched settings so CurrentSettings reads them from here on.
                    _notificationSettingsState.CreateState(settings);

                    var items = new List<IListItem>();

                    foreach (var section in settings.Sections)
                    {
                        // Section codes are compared in lower case. For example, "Global" gets the
                        // index items with the email and push toggles, "Communities" gets
                        // community items, and any other code gets generic items.
                        var sectionItems = section.Code.ToLower() switch
                        {
                            "global" => _itemBuilder.CreateGlobalIndexItems(section, EmailNotificationToggle, PushNotificationToggle),
                            "communities" => _itemBuilder.CreateCommunityIndexItems(section),
                            _ => _itemBuilder.CreateGenericIndexItems(section)
                        };

                        items.AddRange(sectionItems);
                    }

                    // Replaces the whole list, so the warning row is added afterwards rather than
                    // before.
                    await Items.SwitchToAsync(items, AliveToken);
                }
                
                // Runs after every load, whether the list was just built or reused.
                await SetupWarningMessageAsync();

                // Registration is attempted when mobile notifications started out active but the
                // device is still unregistered.
                if (CurrentSettings.AreMobileNotificationsInitiallyActive && !CurrentSettings.IsMobileRegistered)
                {
                    await _pushNotificationManager.Register(cancellationToken: default, hasCalledRegisterOnCloudMessagingServer: false);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and shown through the message component; ReloadAsync hides
                // that message and starts a new load.
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex, null);
            }
        }

        protected override Task ReloadAsync()
            => ExecuteProtected(async () =>
            {
                MessageViewModelComponent.ShowMessage = false;
                LoadTask = MvxNotifyTask.Create(LoadDataAsync);
                await RaisePropertyChanged(() => LoadTask);
            });

        private Task ItemSelected(IListItem item)
            => ExecuteProtected(async () =>
            {
                if (item is NotificationSettingsListItem notificationSettingsListItem)
                {
                    // Ids "groups" and "pages", in any case, open the communities screen; every
                    // other id opens the details screen.
                    if (notificationSettingsListItem.Id.ToLower() == "groups" || notificationSettingsListItem.Id.ToLower() == "pages")
                    {
                        await NavigationService.Navigate<NotificationSettingCommunitiesViewModel>();
                    }
                    else
                    {
                        // Picks the first section that contains a setting whose code equals the
                        // item's Id.
                        var section = CurrentSettings.Sections.Where(se => se.Settings.Any(s => s.Code == notificationSettingsListItem.Id))
                            .FirstOrDefault();

                        // Carries the item's own SectionCode together with the title of the
                        // section found above.
                        var parameters = new NotificationSettingDetailsViewModel.Parameters(notificationSettingsListItem.SectionCode, section.Title);

                        await NavigationService.Navigate<NotificationSettingDetailsViewModel, NotificationSettingDetailsViewModel.Parameters>(parameters);
                    }
                }
            });

        protected override async Task Done()
        {
            try
            {
                // Nothing is posted when settings were never loaded or while a message, such as a
                // load error, is on screen.
                if (CurrentSettings == null || MessageViewModelComponent.ShowMessage)
                {
                    return;
                }

                LoadingService.ShowLoading();

                // The loading indicator is hidden in finally, so it goes away whether the post
                // succeeds or throws.
                await _retryableService.WithOptions<INotificationSettingsModel>()
                    .Execute(async () => await _pushNotificationManager.PostSettings(CurrentSettings));

                // The state is cleared only after a successful post, just before the screen
                // closes.
                _notificationSettingsState.State = null;

                await NavigationService.Close(this);
            }
            catch (Exception ex)
            {
                // On failure the screen stays open and the error is handed to the base handler.
                await HandleDoneException(ex);
            }
            finally
            {
                LoadingService.HideLoading();
            }
        }

        private void OnNotificationsSettingsUpdated()
        {
            ExecuteProtected(() => UpdateAllItems());
        }

        private async Task SetupWarningMessageAsync()
        {
            // The flag is copied on every call, so the row reflects the current permission even
            // while it stays in place.
            _notificationSettingsWarningListItem.ArePlatformPushNotificationsDisabled = ArePlatformPushNotificationsDisabled;

            if (ArePlatformPushNotificationsDisabled || IsMobileNotRegisteredButActive)
            {
                // Platform permission takes priority: when both conditions hold, the permission
                // text is shown.
                _notificationSettingsWarningListItem.Text = ArePlatformPushNotificationsDisabled ? Strings.PushNotificationPermissionDisabled : Strings.PendingRegistration;

                var firstItem = Items.FirstOrDefault();
                // Inserts only when the top row is not already a warning, so repeated checks never
                // stack duplicates.
                if (!(firstItem is NotificationSettingsWarningListItem))
                {
                    await Items.InsertTopAsync(_notificationSettingsWarningListItem, AliveToken);
                }
            }
            else
            {
                // Neither condition holds, so the text is cleared and the row is removed if it is
                // on top.
                _notificationSettingsWarningListItem.Text = "";

                var firstItem = Items.FirstOrDefault();
                if (firstItem is NotificationSettingsWarningListItem)
                {
                    await Items.RemoveAsync(_notificationSettingsWarningListItem, AliveToken);
                }
            }
        }

        private void UpdateAllItems()
        {
            // Walks every setting in every section and updates the list item whose Id equals the
            // setting's code. SingleOrDefault expects at most one such item per code, and items of
            // other types are left untouched.
            CurrentSettings.Sections.SelectMany(s => s.Settings).ToList().ForEach(s =>
            {
                var listItem = Items.OfType<INotificationSettingsListItem>().SingleOrDefault(i => i.Id == s.Code);
                switch (listItem)
                {
                    case NotificationSettingsListItem l:
                        _itemBuilder.UpdateGenericItem(l, s);
                        break;
                    case NotificationSettingsEditListItem l:
                        _itemBuilder.UpdateEditItem(l, s);
                        break;
                }
            });
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // The settings state is saved alongside the base view model's state.
            _notificationSettingsState?.SaveToBundle(bundle);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            base.OnSerializedDataRestored(bundleKey, serializedParameter);
            // Each restored key and payload is passed on, so the settings state can reload itself
            // from the bundle.
            _notificationSettingsState?.ReloadFromBundleIfNeeded(bundleKey, serializedParameter);
        }
    }
}
