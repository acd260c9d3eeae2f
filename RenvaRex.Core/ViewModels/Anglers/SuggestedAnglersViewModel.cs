/*
 * Lists recommended anglers to follow, ending with an invite-friends row, and can prompt for
 * contacts access. Initialize shows a header with a loading placeholder. Each time the view
 * appears, ViewAppeared checks the contacts permission, and it loads on the first appearance or
 * when the granted state has changed since the last load, resetting the rows in the second case.
 * LoadData cancels any earlier load and creates a new source linked to AliveToken before fetching.
 * FindAnglersOnContacts asks for the permission when allowed and reloads if access is granted.
 */
using System.Collections;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.Anglers.Utils;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using Microsoft.Maui.ApplicationModel;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Anglers;

public class SuggestedAnglersViewModel : AnglerListViewModel
{
    public IMvxAsyncCommand FindAnglersOnContactsCommand { get; private set; }
    public IMvxCommand AddFriendsFromListCommand { get; }

    ISuggestedAnglersListDataLoader _suggestedAnglersListDataLoader;
    IListItemBuilder _listItemBuilder;
    IDevicePermissionsService _devicePermissionsService;

    /// <summary>
    /// Set after the first load started from ViewAppeared.
    /// </summary>
    bool _initialized;

    bool _showFindAnglersOnFacebook;
    bool _showFindAnglersOnContacts;

    /// <summary>
    /// Whether contacts access was granted at the last load. Each appearance compares against it.
    /// </summary>
    bool _wasAuthorizedToAccessContacts;
		
    public bool ShowFindAnglersOnContacts
    {
        get => _showFindAnglersOnContacts;
        set => SetProperty(ref _showFindAnglersOnContacts, value);
    }

    public SuggestedAnglersViewModel(ICoreServices coreServices,
        ISuggestedAnglersListDataLoader suggestedAnglersListDataLoader,
        IListItemBuilder listItemBuilder,
        ISharingMenu sharingMenu,
        IShareMessageFactory shareMessageFactory,
        IDevicePermissionsService devicePermissionsService,
        IAnglersService anglersService,
        IFAPagesService fAPagesService,
        IPopupInviteFriends popupInviteFriends,
        IRetryableService retryable
    )
        : base(coreServices, anglersService, fAPagesService, sharingMenu, shareMessageFactory, popupInviteFriends, retryable)
    {
        _suggestedAnglersListDataLoader = suggestedAnglersListDataLoader;
        _listItemBuilder = listItemBuilder;
        _sharingMenu = sharingMenu;
        _shareMessageFactory = shareMessageFactory;
        _devicePermissionsService = devicePermissionsService;

        FindAnglersOnContactsCommand = new FAMvxAsyncCommand(FindAnglersOnContacts);

        AddFriendsFromListCommand = new FAMvxCommand(() => AddFriends("Find Anglers List Bottom Invite"));

        ShouldTrackScreenView = true;
        ViewNameForScreenTracking = "Find Anglers - Suggested";
        ViewName = Strings.FindAnglers_SuggestedTitle;
    }

    /// <summary>
    /// This method is async void, so its exceptions are caught here and shown inline, since no
    /// caller can await it.
    /// </summary>
    public override async void ViewAppeared()
    {
        try
        {
            base.ViewAppeared();

            var permissionStatus =
                await _devicePermissionsService.CheckStatusAsync<Permissions.ContactsRead>();
            
            // The prompt appears only if access was never requested and is not granted. Once
            // requested, it stays hidden even after a denial.
            ShowFindAnglersOnContacts = !Preferences.HasAskedForContactsPermissions &&
                                        permissionStatus != PermissionStatus.Granted;
            
            var isAuthorizedToAccessContacts = permissionStatus == PermissionStatus.Granted;

            // Example: on the first appearance without access, the changed flag is false and
            // _initialized is false, so data loads into the header and placeholder from
            // Initialize. If access is granted in settings later, the next appearance sees a
            // change, resets the rows and reloads.
            var accessLevelChanged = isAuthorizedToAccessContacts != _wasAuthorizedToAccessContacts;

            if (!_initialized || accessLevelChanged)
            {
                _initialized = true;
                _wasAuthorizedToAccessContacts = isAuthorizedToAccessContacts;

                if (accessLevelChanged)
                {
                    await Items.SwitchToAsync(new List<IFAItem>
                    {
                        new FAListHeaderItem { Title = Strings.AnglersList_AnglersToFollow },
                        new FAListPlaceholderItem(),
                    }, _cancellationTokenSource.Token);
                }

                await LoadData();
            }
            
        }
        catch (Exception exception)
        {
            Log.Exception(exception);
            await ShowInlineError(exception);
        }
    }

    public override async Task Initialize()
    {
        // The header and placeholder show before any data. LoadData later swaps the placeholder
        // for the fetched rows.
        await Items.SwitchToAsync(new List<IFAItem>
        {
            new FAListHeaderItem { Title = Strings.AnglersList_AnglersToFollow },
            new FAListPlaceholderItem(),
        }, _cancellationTokenSource.Token);
    }

    async Task LoadData(CancellationToken cancellationToken)
    {
        var renvarexRecommendedAnglers = await _suggestedAnglersListDataLoader.GetRenvaRexRecommendedAnglers(cancellationToken);

        // A load replaced by a newer one stops here and adds no rows.
        if (cancellationToken.IsCancellationRequested)
            return;

        var createdItems = BuildListDataItems(renvarexRecommendedAnglers);
        // An empty result adds a message row in place of anglers.
        if (!renvarexRecommendedAnglers.Any())
        {
            createdItems.Add(new FAListMessageItem { Title = Strings.AnglersList_NoRecommendedAnglers, Image = MESSAGE_ICON });
        }
        
        // The invite row is always appended last, whether or not anglers were found.
        createdItems.Add(new FAListCommandItem()
        {
            Title = Strings.Feed_Empty_InviteFriends,
            ActionCommand = AddFriendsFromListCommand,
        });

        // The predicate identifies placeholder rows to AddRangeAsync, separating the loading row
        // from the new items.
        await Items.AddRangeAsync(createdItems, _cancellationTokenSource.Token,
            i => i is FAListPlaceholderItem);
    }

    /// <summary>
    /// Cancels any load in flight and starts a fresh linked source, so only the newest load adds
    /// rows. Failures show an inline error.
    /// </summary>
    async Task LoadData()
    {
        try
        {
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
            await LoadData(_cancellationTokenSource.Token);
        }
        catch (Exception ex)
        {
            await ShowInlineError(ex);
            Log.Exception(ex);
        }
    }

    IList<IFAItem> BuildListDataItems(IEnumerable<FeedItemEntity> renvarexRecommendedAnglers)
    {
        var items = new List<IFAItem>();
        foreach (var angler in renvarexRecommendedAnglers)
        {
            items.Add(_listItemBuilder.BuildDataItem(angler, FollowCommand));
        }
        return items;
    }

    async Task FindAnglersOnContacts()
    {
        try
        {
            var permissionStatus = await _devicePermissionsService.CheckStatusAsync<Permissions.ContactsRead>();

            // Asks when the permission was never requested, or when it was denied but the platform
            // reports that a rationale should be shown, which still allows asking again.
            if (!Preferences.HasAskedForContactsPermissions ||
                permissionStatus is PermissionStatus.Denied && await _devicePermissionsService.ShouldShowRequestPermissionRationaleAsync<Permissions.ContactsRead>())
            {
                permissionStatus = await _devicePermissionsService.RequestAsync<Permissions.ContactsRead>();

                // The flag is set whatever the answer, which keeps the prompt hidden on later
                // appearances.
                Preferences.HasAskedForContactsPermissions = true;
                
                if (permissionStatus == PermissionStatus.Granted)
                {
                    await Items.SwitchToAsync(new List<IFAItem>
                    {
                        new FAListHeaderItem { Title = Strings.AnglersList_AnglersToFollow },
                        new FAListPlaceholderItem(),
                    }, _cancellationTokenSource.Token);

                    // Recording the grant stops the next ViewAppeared from treating it as a change
                    // and loading a second time.
                    _wasAuthorizedToAccessContacts = true;

                    await LoadData();
                }
            }
            
            permissionStatus = await _devicePermissionsService.CheckStatusAsync<Permissions.ContactsRead>();
            // The prompt is hidden after the tap, whatever the outcome.
            ShowFindAnglersOnContacts = false;
        }
        catch (Exception exception)
        {
            Log.Exception(exception);
            // Errors from this action show as a modal alert rather than inline.
            await UserInteraction.ShowBootAsync(new AlertSettings()
            {
                Mode = BootAlertMode.Alert,
                Message = Resources.Strings.GeneralAppErrorMessage,
                Title = Resources.Strings.OopsExclamationMark,
            });
        }
    }
}
