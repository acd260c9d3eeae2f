/*
 * Drives the contacts tab of the angler search: each time the view appears it reads the
 * contacts-read permission, shows a prompt to grant access, and loads the list once access is
 * granted. ViewAppeared calls ConfigureFindContactsScreenAsync, which passes the status to
 * ProcessContactsPermissionStatus. That method sets the prompt text and button, and on a granted
 * status calls LoadDataIfNotLoadedAsync. The loader shows a placeholder, fetches RenvaRex users
 * found among the contacts, then device contacts to invite (outside MakePageAdmin mode), and swaps
 * the placeholder for the built rows. The flags _initialized, _dataLoaded and _permissionGranted
 * carry state between appearances so work is not repeated.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.Anglers.Utils;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.CustomMvx.ViewModels;
using Microsoft.Maui.ApplicationModel;

namespace RenvaRex.Core.ViewModels.Anglers
{
    public class ContactsAnglersViewModel : AnglerListViewModel,
        IMvxViewModel<ContactsAnglersViewModel.Parameters>
    {
        private IContactsAnglersDataLoader _contactsAnglersDataLoader;
        private IDevicePermissionsService _devicePermissionsService;
        private IListItemBuilder _listItemBuilder;

        /// <summary>
        /// Starts empty so GetDeviceContactList and the emptiness check after loading work even in
        /// MakePageAdmin mode, where this field is never reassigned.
        /// </summary>
        private IEnumerable<DeviceContact> _deviceContactsList = new List<DeviceContact>();

        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value, () => Title);
        }

        private string _message;
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value, () => Message);
        }

        private string _mainButtonTitle;
        public string MainButtonTitle
        {
            get => _mainButtonTitle;
            set => SetProperty(ref _mainButtonTitle, value, () => MainButtonTitle);
        }

        private string _secondButtonTitle;
        public string SecondButtonTitle
        {
            get => _secondButtonTitle;
            set => SetProperty(ref _secondButtonTitle, value, () => SecondButtonTitle);
        }

        private IMvxCommand _mainButtonCommand;
        public IMvxCommand MainButtonCommand
        {
            get => _mainButtonCommand;
            set => SetProperty(ref _mainButtonCommand, value, () => MainButtonCommand);
        }

        private bool _showMessage;
        public bool ShowMessage
        {
            get => _showMessage;
            set => SetProperty(ref _showMessage, value);
        }

        /// <summary>
        /// _initialized marks the first full permission pass, _dataLoaded stops a second load and
        /// is reset on failure, and _permissionGranted keeps the last seen grant state so later
        /// appearances react only when it changes.
        /// </summary>
        private bool _initialized;
        private bool _dataLoaded;
        private bool _permissionGranted;

        public ContactsAnglersViewModel(
            ICoreServices coreServices,
            IContactsAnglersDataLoader contactsAnglersDataLoader,
            IListItemBuilder listItemBuilder,
            IDevicePermissionsService devicePermissionsService,
            ISharingMenu sharingMenu,
            IShareMessageFactory shareMessageFactory,
            IAnglersService anglersService,
            IFAPagesService fAPagesService,
            IPopupInviteFriends popupInviteFriends,
            IRetryableService retryable)
            : base(
                coreServices,
                anglersService,
                fAPagesService,
                sharingMenu,
                shareMessageFactory,
                popupInviteFriends,
                retryable)
        {
            _contactsAnglersDataLoader = contactsAnglersDataLoader;
            _listItemBuilder = listItemBuilder;
            _devicePermissionsService = devicePermissionsService;

            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Find Anglers - Contacts";
            ViewName = Strings.FindAnglers_ContactsTitle;
        }

        /// <summary>
        /// SetMode, from the base class, takes the mode and the group or page context from these
        /// parameters; every later step reads them.
        /// </summary>
        public void Prepare(Parameters parameters)
        {
            SetMode(parameters);
        }

        /// <summary>
        /// Because the override is async void, this try/catch is the only place errors from the
        /// permission flow are seen; they are logged and shown inline.
        /// </summary>
        public override async void ViewAppeared()
        {
            try
            {
                await ConfigureFindContactsScreenAsync();
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
                await ShowInlineError(exception);
            }
        }

        private async Task ConfigureFindContactsScreenAsync()
        {
            // The status is read on every appearance, so a change made in system settings while
            // the screen was hidden is picked up here.
            PermissionStatus contactsPermission = await _devicePermissionsService.CheckStatusAsync<Permissions.ContactsRead>();

            if (!_initialized)
            {
                ShowMessage = contactsPermission != PermissionStatus.Granted;
                _permissionGranted = !ShowMessage;
                await ProcessContactsPermissionStatus(contactsPermission);
                _initialized = true;
            }
            else if (contactsPermission == PermissionStatus.Granted != _permissionGranted)
            {
                await ProcessContactsPermissionStatus(contactsPermission);
            }
        }

        private async Task ProcessContactsPermissionStatus(PermissionStatus statusContacts)
        {
            ShowMessage = statusContacts != PermissionStatus.Granted;
            _permissionGranted = !ShowMessage;

            // The in-app request prompt is chosen if contacts were never requested before, or if
            // access is denied and the service reports that a rationale should be shown.
            bool showSettingsPermissionDialog = !Preferences.HasAskedForContactsPermissions || (statusContacts == PermissionStatus.Denied && await _devicePermissionsService.ShouldShowRequestPermissionRationaleAsync<Permissions.ContactsRead>());
            if (showSettingsPermissionDialog)
            {
                ConfigEnableContactsAccessOnApp();
            }
            else if (statusContacts == PermissionStatus.Denied && !await _devicePermissionsService.ShouldShowRequestPermissionRationaleAsync<Permissions.ContactsRead>())
            {
                ConfigEnableContactsAccessOnSettings();
            }

            // Only a granted status loads data; the prompt fields set above are still assigned but
            // stay hidden because ShowMessage is false.
            if (statusContacts == PermissionStatus.Granted)
            {
                await LoadDataIfNotLoadedAsync();
            }
        }

        private async Task LoadDataIfNotLoadedAsync()
        {
            try
            {
                // The flag is set before the first await, so a call that arrives while loading is
                // still running returns at once instead of loading twice.
                if (_dataLoaded)
                {
                    return;
                }
                _dataLoaded = true;

                // Linking to AliveToken means the load is cancelled along with the view model's
                // lifetime.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                // avoid the nothing-to-show construction when doing a TabbedView swipe before this data is loaded
                await Items.SwitchToAsync(new List<IFAItem>
                {
                    new FAListPlaceholderItem()
                }, _cancellationTokenSource.Token);

                // The group id is used if there is a group, otherwise the page id, otherwise null.
                IList<ContactAnglerSummaryModel> anglersInContactsList =
                    await _contactsAnglersDataLoader.GetContactsInRenvaRex(true, Group?.Id ?? FAPage?.Id, _cancellationTokenSource.Token);

                // A cancelled load stops before touching the list, so stale results are not added.
                if (_cancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }
                List<IFAItem> items = new List<IFAItem>();
                FAListDataItem itemVM = null;
                if (anglersInContactsList.Any())
                {
                    // For example, a count of 1 gives "1 CONTACT ON RENVAREX" and a count of 3
                    // gives "3 CONTACTS ON RENVAREX".
                    string plural = anglersInContactsList.Count > 1 ? "S" : "";
                    items.Add(new FAListHeaderItem { Title = $"{anglersInContactsList.Count} CONTACT{plural} ON RENVAREX" });
                    foreach (var angler in anglersInContactsList)
                    {
                        itemVM = _listItemBuilder.BuildDataItem(
                            angler,
                            Mode,
                            InviteToGroupCommand,
                            FollowCommand,
                            MakePageAdminCommand);

                        items.Add(itemVM);
                    }
                }

                // The invite section is skipped when picking page admins, so only existing
                // RenvaRex users are offered.
                if (Mode != FindAnglersMode.MakePageAdmin)
                {
                    // Collects the matching contact values of every found angler, skipping anglers
                    // whose list is null, and passes them to the device contact lookup.
                    IEnumerable<string> eligableMatchingContacts = anglersInContactsList.Where(a => a.MatchingContacts != null)
                                                                  .SelectMany(a => a.MatchingContacts);

                    // Get contacts local to this device
                    _deviceContactsList = await _contactsAnglersDataLoader.GetDeviceContacts(eligableMatchingContacts);
                    if (_deviceContactsList.Any())
                    {
                        items.Add(new FAListHeaderItem { Title = "INVITE CONTACTS" });
                        foreach (DeviceContact deviceContact in _deviceContactsList)
                        {
                            itemVM = _listItemBuilder.BuildDataItem(
                                deviceContact,
                                Mode,
                                InviteToAppCommand);

                            items.Add(itemVM);
                        }
                    }
                }

                // With no users and no invitable contacts, the message area shows an empty state
                // and the main button's title and command are cleared.
                if (!_deviceContactsList.Any() && !anglersInContactsList.Any())
                {
                    ShowMessage = true;
                    Title = "No contacts to show right now";
                    Message =
                        "Add some fishing buddies to your device's contact list and invite them to RenvaRex!";
                    MainButtonTitle = "";
                    MainButtonCommand = null;
                }

                // The predicate identifies the placeholder item added at the start of the load.
                await Items.AddRangeAsync(items, _cancellationTokenSource.Token, i => i is FAListPlaceholderItem);

            }
            catch (Exception exception)
            {
                // Clearing the flag lets the next granted pass try the load again.
                _dataLoaded = false;
                Log.Exception(exception);
                await ShowInlineError(exception);
            }
        }

        /// <summary>
        /// The wording depends on the mode: Standard gives "Find" and "find", every other mode
        /// "Invite" and "invite". The button runs EnableContactsAccessOnApp.
        /// </summary>
        private void ConfigEnableContactsAccessOnApp()
        {
            Title = string.Format(Strings.Permissions_ContactsOnAppTitle, Mode == FindAnglersMode.Standard ? "Find" : "Invite");
            Message = string.Format(Strings.Permissions_ContactsOnAppMessage, Mode == FindAnglersMode.Standard ? "find" : "invite");
            MainButtonTitle = Strings.Permissions_ContactsOnAppMainButtonTitle;
            MainButtonCommand = new FAMvxAsyncCommand(EnableContactsAccessOnApp);
        }

        /// <summary>
        /// Used when an in-app request is not offered, so the button opens the app's system
        /// settings instead.
        /// </summary>
        private void ConfigEnableContactsAccessOnSettings()
        {
            Title = Strings.Permissions_ContactsOnSettingsTitle;
            Message = string.Format(Strings.Permissions_ContactsOnSettingsMessage, Mode == FindAnglersMode.Standard ? "finding" : "inviting");
            MainButtonTitle = Strings.Permissions_ContactsOnSettingssMainButtonTitle;
            MainButtonCommand = new FAMvxCommand(_devicePermissionsService.OpenAppSettings);
        }

        /// <summary>
        /// Requests the permission and records that it has been asked, so later passes no longer
        /// take the first-time branch. A grant loads the data; a refusal switches the prompt to the
        /// settings variant.
        /// </summary>
        private async Task EnableContactsAccessOnApp()
        {
            PermissionStatus contactsPermission = await _devicePermissionsService.RequestAsync<Permissions.ContactsRead>();
            ShowMessage = contactsPermission != PermissionStatus.Granted;
            _permissionGranted = !ShowMessage;
            Preferences.HasAskedForContactsPermissions = true;

            if (!ShowMessage)
            {
                await LoadDataIfNotLoadedAsync();
            }
            else
            {
                ConfigEnableContactsAccessOnSettings();
            }
        }

        /// <summary>
        /// Gives the base class the device contacts from the last load, or the empty list if none
        /// loaded.
        /// </summary>
        protected override IEnumerable<DeviceContact> GetDeviceContactList() => _deviceContactsList;

        /// <summary>
        /// Carries the group or page context that SetMode reads and that is passed to the contacts
        /// loader.
        /// </summary>
        public class Parameters : AnglerListViewModel.IAnglerListParameters
        {
            public IReadonlyGroup Group { get; set; }
            public IReadonlyFAPage FAPage { get; set; }
        }
    }
}
