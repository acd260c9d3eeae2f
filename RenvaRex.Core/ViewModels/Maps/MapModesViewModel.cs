/*
 * Drives a screen that lists map modes in two tabs: the current user's own modes and the modes
 * owned by others. Initialize loads a MapModesSettings snapshot from the manager. Every later
 * change replaces that snapshot and rebuilds both lists through CreateMapModeItems. Such changes
 * include delete, reorder, save, a result coming back from the create/edit screen, and messenger
 * notifications. Actions that need the CustomMapModes feature go through IsFeatureEnabled, which
 * can send the user to the upgrade overview. Selecting a mode can first offer to save pending
 * changes to the active mode, then activates the selected mode and closes the screen.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Messages;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.ViewModels.Maps;

public class MapModesViewModel : BaseViewModel
{
    private readonly IMapModesManager _mapModesManager;
    private readonly IMembershipLevelService _membershipLevelService;
    private readonly IContextMenu _contextMenu;
    /// <summary>
    /// Tokens are kept so ViewDestroy can dispose the three messenger subscriptions when the view
    /// finishes.
    /// </summary>
    private readonly MvxSubscriptionToken _membershipChangedSubscription;
    private readonly MvxSubscriptionToken _mapModeDeletedSubscription;
    private readonly MvxSubscriptionToken _mapModeChangedSubscription;
    /// <summary>
    /// Latest snapshot from the manager, which every handler reads. It is replaced as a whole after
    /// each manager call and is not edited in place here.
    /// </summary>
    private MapModesSettings _mapModesSettings;
    /// <summary>
    /// Index 0 is the own-modes tab and 1 is the others' tab, as SetInitialTabIndex assigns them.
    /// </summary>
    private int _selectedTabIndex;

    public IMessageViewModelComponent MyMapModesMessageViewModelComponent { get; }
    public FAObservableCollection<MapModeItemViewModel> MyMapModes { get; } = new();
    public FAObservableCollection<MapModeItemViewModel> DiscoverMapModes { get; } = new();

    public int SelectedTabIndex
    {
        get => _selectedTabIndex;
        set => SetProperty(ref _selectedTabIndex, value);
    }

    /// <summary>
    /// Computed on each read, so it is not refreshed by itself; OnMembershipChanged raises its
    /// change notification after the membership changes.
    /// </summary>
    public bool ShowVipCard =>
        !_membershipLevelService.IsEnabled(Feature.CustomMapModes)
        && _membershipLevelService.IsAdvertisable(MembershipDiscoveryPlacements.VipMapModesCustomItem);

    public bool ShowCreateNewMapModeVipBadge =>
        !_membershipLevelService.IsEnabled(Feature.CustomMapModes)
        && _membershipLevelService.IsAdvertisable(MembershipDiscoveryPlacements.VipMapModesCreateNewMapMode);

    public string VipCardTitle => "Unlock Your Own Map Modes";

    public string VipCardDescription =>
        "Upgrade to VIP and design unlimited custom map experiences—perfectly tuned for where you fish, how you plan, and what you catch.";

    public IMvxAsyncCommand<MapModeItemViewModel> MapModeClickCommand { get; }
    public IMvxAsyncCommand CreateNewMapModeCommand { get; }
    /// <summary>
    /// The tuple holds positions within MyMapModes, not within the full settings list;
    /// MoveItemAsync translates them.
    /// </summary>
    public MvxAsyncCommand<(int oldIndex, int newIndex)> MoveItemCommand { get; set; }
    public IMvxAsyncCommand NavigateToVipOverviewCommand { get; }

    public MapModesViewModel(
        ICoreServices coreServices,
        IMapModesManager mapModesManager,
        IMembershipLevelService membershipLevelService,
        IContextMenu contextMenu,
        IMessageViewModelComponent myMapModesMessageViewModelComponent) : base(coreServices)
    {
        MyMapModesMessageViewModelComponent = myMapModesMessageViewModelComponent;
        _mapModesManager = mapModesManager;
        _membershipLevelService = membershipLevelService;
        _contextMenu = contextMenu;
        MapModeClickCommand = new FAMvxAsyncCommand<MapModeItemViewModel>(MapModeClick);
        CreateNewMapModeCommand = new FAMvxAsyncCommand(CreateNewMapMode);
        MoveItemCommand = new((values) => MoveItemAsync(values));
        NavigateToVipOverviewCommand = new FAMvxAsyncCommand(NavigateToVipOverview);

        // SubscribeOnMainThread delivers the handlers on the main thread, where they rebuild the
        // bound collections.
        _membershipChangedSubscription =
            Messenger.SubscribeOnMainThread<MembershipLevelsChangedMessage>(OnMembershipChanged);
        _mapModeDeletedSubscription = Messenger.SubscribeOnMainThread<MapModeDeletedMessage>(OnMapModeDeletedMessage);
        _mapModeChangedSubscription =
            Messenger.SubscribeOnMainThread<MapModeUpdatedMessage>(OnMapModeUpdatedMessage);

        ViewName = ViewNameForScreenTracking = "Map Modes";
        ShouldTrackScreenView = true;
    }

    public override async Task Initialize()
    {
        // The message component is initialized before CreateMapModeItems, which may call Show on
        // it.
        MyMapModesMessageViewModelComponent.Initialize(this);
        // The snapshot must be loaded first because both CreateMapModeItems and SetInitialTabIndex
        // read it.
        _mapModesSettings = await _mapModesManager.GetMapModesSettings(AliveToken);
        await CreateMapModeItems();
        SetInitialTabIndex();
    }

    private void SetInitialTabIndex()
    {
        var activeMapMode = _mapModesSettings.ActiveMapMode;

        if (activeMapMode != null)
        {
            // The tab follows ownership of the active mode: a mode owned by the current user opens
            // tab 0, any other owner opens tab 1, and no active mode falls through to tab 0.
            SelectedTabIndex = activeMapMode.IdentityId == Preferences.UserId ? 0 : 1;
            return;
        }

        SelectedTabIndex = 0;
    }

    private async Task CreateMapModeItems()
    {
        // Items are split by owner id; each list keeps the order of the settings list. For
        // example, [A mine, X other, B mine] gives own [A, B] and discover [X].
        var myMapModesItems = _mapModesSettings.MapModes
            .Where(m => m.IdentityId == Preferences.UserId)
            .Select(m => CreateMapModeItemViewModel(m))
            .ToList();

        var discoverMapModesItems = _mapModesSettings.MapModes
            .Where(m => m.IdentityId != Preferences.UserId)
            .Select(m => CreateMapModeItemViewModel(m))
            .ToList();

        var allMapModesItems = myMapModesItems.Concat(discoverMapModesItems);

        // Own items get a context menu command, while other users' items get a details command
        // instead. The ownership lookup goes by Id in the same snapshot the items were just built
        // from.
        foreach (var mapModeItemViewModel in allMapModesItems)
        {
            var mapMode =
                _mapModesSettings.MapModes.FirstOrDefault(m => m.Id == mapModeItemViewModel.Id);

            if (mapMode?.IdentityId == Preferences.UserId)
            {
                mapModeItemViewModel.ShowMenuCommand =
                    new FAMvxCommand(() => ShowMenu(mapModeItemViewModel));
            }
            else
            {
                mapModeItemViewModel.ShowDetailsCommand =
                    new FAMvxCommand(() => ShowDetails(mapModeItemViewModel));
            }
        }
        
        // The empty-state message is shown whenever the user has no own modes, whether or not the
        // feature is enabled.
        if (myMapModesItems.Count == 0)
        {
            var message = new ActionMessageModel()
            {
                Title = "No Saved Map Modes",
                Text = "Discover map modes or create your own. Tap “Create New Map Mode” to start.",
                ImageName = "circle_map_mode_icon",
                ImageStyle = ImageStyle.Circle,
            };
            
            MyMapModesMessageViewModelComponent.Show(message);
        }

        // The own list is replaced only when the feature is enabled; otherwise MyMapModes keeps
        // whatever it held before. The message is hidden only on this path, and only when the list
        // ends up non-empty.
        if (_membershipLevelService.IsEnabled(Feature.CustomMapModes))
        {
            await MyMapModes.SwitchToAsync(myMapModesItems, AliveToken);

            if (MyMapModes.Any())
            {
                MyMapModesMessageViewModelComponent.ShowMessage = false;
            }
        }
        
        // The discover list is replaced on every rebuild, whatever the membership.
        await DiscoverMapModes.SwitchToAsync(discoverMapModesItems, AliveToken);
    }

    private MapModeItemViewModel CreateMapModeItemViewModel(MapMode m)
    {
        // A mode without an avatar falls back to MapMode.DefaultAvatar, so Icon and Color below
        // are read from a non-null avatar.
        var mapModeAvatar = m.Avatar ?? MapMode.DefaultAvatar;

        // IsSelected and ShowSave both compare against the active mode. ShowSave is true only for
        // the active mode when it has user changes. SaveCommand calls Save, which always acts on
        // the active mode rather than on this item.
        var mapModeItemView = new MapModeItemViewModel
        {
            Id = m.Id,
            Avatar = new MapModeAvatarViewModel
            {
                Icon = new Media { MediaUri = mapModeAvatar.Icon.GetImageName() },
                Color = mapModeAvatar.Color.GetFAColor()
            },
            IsSelected = m.Id == _mapModesSettings.ActiveMapMode?.Id,
            Title = m.Name,
            Subtitle = m.Description,
            Category = m.Category?.GetName(),
            IdentityName = m.IdentityName,
            IdentityImage = m.Editable ? m.IdentityImage ?? new Media { MediaUri = EntityType.User.GetProfilePlaceholder() } : new Media { MediaUri = "icon" },
            ShowVipBadge = ShowVipBadge(m),
            SaveLabel = m.Editable ? "Save Changes" : "Save Changes as",
            ShowSave = _mapModesSettings.ActiveMapMode != null && m.Id == _mapModesSettings.ActiveMapMode.Id && _mapModesSettings.ActiveMapMode.HasUserChanges,
            SaveCommand = new FAMvxAsyncCommand(() => Save())
        };

        return mapModeItemView;
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        ExecuteProtected(() =>
        {
            // The subscriptions are released before the base teardown, and only when the view is
            // finishing, so a recreated view keeps receiving messenger callbacks.
            if (viewFinishing)
            {
                _membershipChangedSubscription?.Dispose();
                _mapModeDeletedSubscription?.Dispose();
                _mapModeChangedSubscription?.Dispose();
            }
            base.ViewDestroy(viewFinishing);
        });
    }

    /// <summary>
    /// A badge needs three conditions together: an advertisable placement, the feature off, and a
    /// mode that is not free. The placement depends on whether the mode is editable.
    /// </summary>
    private bool ShowVipBadge(MapMode mapMode)
    {
        return
            _membershipLevelService.IsAdvertisable(GetMembershipDiscoveryPlacements(mapMode)) &&
            !_membershipLevelService.IsEnabled(Feature.CustomMapModes) &&
            !mapMode.IsFree;
    }

    /// <summary>
    /// Tapping the mode that is already active does nothing. Without the feature, a non-free,
    /// non-editable mode goes straight to the upgrade overview, while an editable one asks first.
    /// Membership is checked again afterwards, and the method stops if the feature is still off.
    /// </summary>
    private Task MapModeClick(MapModeItemViewModel mapModeItemViewModel)
    {
        return ExecuteProtected(async () =>
        {
            if (mapModeItemViewModel.Id == _mapModesSettings.ActiveMapMode.Id)
            {
                return;
            }

            var mapMode = _mapModesSettings.MapModes.FirstOrDefault(m => m.Id == mapModeItemViewModel.Id);

            if (!_membershipLevelService.IsEnabled(Feature.CustomMapModes) && !mapMode.IsFree)
            {
                var isVip = !mapMode.Editable || await UserInteraction.ShowConfirmCancelAsync(
                    "Unlock this map mode by renewing your VIP subscription.",
                    "Renew VIP subscription",
                    "No thanks",
                    null,
                    "Custom map modes");

                if (isVip)
                {
                    await _membershipLevelService.NavigateToUpgradeOverviewAsync(Feature.CustomMapModes,
                        GetMembershipDiscoveryPlacements(mapMode));
                }

                if (!_membershipLevelService.IsEnabled(Feature.CustomMapModes))
                {
                    return;
                }
            }

            // Pending changes on the current active mode are offered for saving before switching.
            // Save(false) makes any copy created from a non-editable mode not activate, because
            // the clicked mode is activated next.
            if (_mapModesSettings.ActiveMapMode.HasUserChanges)
            {
                var hasChanges = await UserInteraction.ShowConfirmCancelAsync(
                    "Would you like to save your changes to this map mode first? \n Any unsaved changes will be lost if you proceed.",
                    "Yes",
                    "No", null,
                    "Unsaved Changes");

                if (hasChanges)
                {
                    await Save(false);
                }
            }

            // Selection and save flags are cleared on every item in both lists, so only the
            // clicked item ends up selected.
            foreach (var item in MyMapModes)
            {
                item.IsSelected = false;
                item.ShowSave = false;
            }

            foreach (var item in DiscoverMapModes)
            {
                item.IsSelected = false;
                item.ShowSave = false;
            }

            mapModeItemViewModel.IsSelected = true;

            // Only the list that holds the item, chosen by owner, is told to refresh it.
            if (mapMode.IdentityId == Preferences.UserId)
            {
                await MyMapModes.NotifyItemRefreshedAsync(mapModeItemViewModel, AliveToken);
            }
            else
            {
                await DiscoverMapModes.NotifyItemRefreshedAsync(mapModeItemViewModel, AliveToken);
            }

            // The new active mode is persisted before the screen closes.
            await _mapModesManager.SetActiveMapMode(mapModeItemViewModel.Id, AliveToken);
            
            await NavigationService.Close(this);
        });
    }

    /// <summary>
    /// Non-editable modes map to the RenvaRex VIP placement and editable ones to the custom-item
    /// placement; badges and upgrade navigation both use this mapping.
    /// </summary>
    private MembershipDiscoveryPlacements GetMembershipDiscoveryPlacements(MapMode mapMode)
    {
        return !mapMode.Editable ?
            MembershipDiscoveryPlacements.VipMapModesRenvaRexVipItem :
            MembershipDiscoveryPlacements.VipMapModesCustomItem;
    }
    
    private Task NavigateToVipOverview()
    {
        return ExecuteProtected(() => _membershipLevelService.NavigateToUpgradeOverviewAsync(Feature.CustomMapModes, MembershipDiscoveryPlacements.VipMapModesCustomItem));
    }

    /// <summary>
    /// ToList evaluates GetMenuItems right away, so the entries reflect the snapshot at the moment
    /// the menu opens.
    /// </summary>
    private void ShowMenu(MapModeItemViewModel mapModeItemViewModel)
    {
        ExecuteProtected(() =>
        {
            var menu = new MenuArgs
            {
                Title = string.Empty,
                Items = GetMenuItems(mapModeItemViewModel).ToList()
            };

            _contextMenu.Show(menu);
        });
    }

    /// <summary>
    /// The MapMode comes from the current snapshot; if no mode has that Id, FirstOrDefault passes
    /// null.
    /// </summary>
    private Task ShowDetails(MapModeItemViewModel mapModeItemViewModel)
    {
        return ExecuteProtected(async () =>
        {
            var mapMode = _mapModesSettings.MapModes.FirstOrDefault(m => m.Id == mapModeItemViewModel.Id);

            var parameters = new MapModeDetailViewModel.Parameters
            {
                MapMode = mapMode
            };

            await NavigationService.Navigate<MapModeDetailViewModel, MapModeDetailViewModel.Parameters>(parameters);
        });
    }

    /// <summary>
    /// First requires the item's mode to be in the snapshot. The editor opens with canClose and
    /// canShowOnboarding both false, so this screen stays open after an edit.
    /// </summary>
    private Task Edit(MapModeItemViewModel mapModeItemViewModel)
    {
        return ExecuteProtected(async () =>
        {
            var mapMode = _mapModesSettings.MapModes.First(m => m.Id == mapModeItemViewModel.Id);
            var isFeatureEnabled = await IsFeatureEnabled(GetMembershipDiscoveryPlacements(mapMode));

            if (!isFeatureEnabled)
            {
                return;
            }

            var parameters = new MapModeCreateOrEditViewModel.Parameters
            {
                IsEdit = true,
                MapMode = mapMode
            };

            await NavigateToMapModeSaveViewModel(parameters, false, false);
        });
    }

    /// <summary>
    /// The manager returns the updated settings, which replace the snapshot before the lists are
    /// rebuilt and the alert is shown.
    /// </summary>
    private void Delete(MapModeItemViewModel mapModeItemViewModel)
    {
        ExecuteProtected(async () =>
        {
            var mapMode = _mapModesSettings.MapModes.First(m => m.Id == mapModeItemViewModel.Id);
            var isFeatureEnabled = await IsFeatureEnabled(GetMembershipDiscoveryPlacements(mapMode));

            if (!isFeatureEnabled)
            {
                return;
            }

            var isDeleted = await UserInteraction.ShowConfirmCancelAsync(
                "Are you sure you want to delete this map mode?",
                "Yes",
                "No",
                null,
                "Delete Map Mode");

            if (isDeleted)
            {
                _mapModesSettings = await _mapModesManager.DeleteMapMode(mapModeItemViewModel.Id, AliveToken);

                await CreateMapModeItems();
                UserInteraction.LowPriorityAlert("Map mode deleted successfully", AlertLength.Long);
            }
        });
    }

    private void SaveAsNewMapMode(MapModeItemViewModel mapModeItemViewModel)
    {
        ExecuteProtected(async () =>
        {
            // For the active mode, the ActiveMapMode object is used instead of the list entry, so
            // the copy starts from it; other items use their list entry. CopyName prefills the new
            // name.
            var mapMode = _mapModesSettings.ActiveMapMode.Id == mapModeItemViewModel.Id ? _mapModesSettings.ActiveMapMode : _mapModesSettings.MapModes.First(m => m.Id == mapModeItemViewModel.Id);
            var isFeatureEnabled = await IsFeatureEnabled(GetMembershipDiscoveryPlacements(mapMode));

            if (!isFeatureEnabled)
            {
                return;
            }

            var parameters = new MapModeCreateOrEditViewModel.Parameters
            {
                IsEdit = false,
                Name = mapMode.CopyName,
                MapMode = mapMode
            };

            await NavigateToMapModeSaveViewModel(parameters, true, false);
        });
    }

    /// <summary>
    /// The new mode is seeded from the active mode. This is the only caller that passes
    /// canShowOnboarding true, so only it can clear IsFirstMapMode.
    /// </summary>
    private Task CreateNewMapMode()
    {
        return ExecuteProtected(async () =>
        {
            var isFeatureEnabled = await IsFeatureEnabled(MembershipDiscoveryPlacements.VipMapModesCreateNewMapMode);

            if (!isFeatureEnabled)
            {
                return;
            }

            var parameters = new MapModeCreateOrEditViewModel.Parameters
            {
                MapMode = _mapModesSettings.ActiveMapMode
            };

            await NavigateToMapModeSaveViewModel(parameters, true, true);
        });
    }

    /// <summary>
    /// The manager reorders the modes and returns new settings; the lists are then rebuilt from
    /// them. MoveUp and MoveDown follow the same pattern.
    /// </summary>
    private Task MoveToTop(MapModeItemViewModel mapModeItemViewModel)
    {
        return ExecuteProtected(async () =>
        {
            var mapMode =
                _mapModesSettings.MapModes.First(m => m.Id == mapModeItemViewModel.Id);
            var isFeatureEnabled = await IsFeatureEnabled(GetMembershipDiscoveryPlacements(mapMode));

            if (!isFeatureEnabled)
            {
                return;
            }

            _mapModesSettings = await _mapModesManager.MoveToTop(mapModeItemViewModel.Id, AliveToken);
            await CreateMapModeItems();
        });
    }

    /// <summary>
    /// Same flow as MoveToTop, using the manager's MoveUp.
    /// </summary>
    private Task MoveUp(MapModeItemViewModel mapModeItemViewModel)
    {
        return ExecuteProtected(async () =>
        {
            var mapMode =
                _mapModesSettings.MapModes.First(m => m.Id == mapModeItemViewModel.Id);
            var isFeatureEnabled = await IsFeatureEnabled(GetMembershipDiscoveryPlacements(mapMode));

            if (!isFeatureEnabled)
            {
                return;
            }

            _mapModesSettings = await _mapModesManager.MoveUp(mapModeItemViewModel.Id, AliveToken);
            await CreateMapModeItems();
        });
    }

    /// <summary>
    /// Same flow as MoveToTop, using the manager's MoveDown.
    /// </summary>
    private Task MoveDown(MapModeItemViewModel mapModeItemViewModel)
    {
        return ExecuteProtected(async () =>
        {
            var mapMode =
                _mapModesSettings.MapModes.First(m => m.Id == mapModeItemViewModel.Id);
            var isFeatureEnabled = await IsFeatureEnabled(GetMembershipDiscoveryPlacements(mapMode));

            if (!isFeatureEnabled)
            {
                return;
            }

            _mapModesSettings = await _mapModesManager.MoveDown(mapModeItemViewModel.Id, AliveToken);
            await CreateMapModeItems();
        });
    }

    /// <summary>
    /// The settings list also holds other users' modes, so view positions are turned into settings
    /// indices by Id. For example, with settings [A mine, X other, B mine] and MyMapModes [A, B], a
    /// drag from 0 to 1 gives indexFrom 0 and indexTo 2.
    /// </summary>
    private Task MoveItemAsync((int oldIndex, int newIndex) changes)
    {
        return ExecuteProtected(async () =>
        {
            var isFeatureEnabled = await IsFeatureEnabled(MembershipDiscoveryPlacements.VipMapModesCustomItem);

            if (!isFeatureEnabled)
            {
                return;
            }

            Log.NativeInfo(nameof(MoveItemAsync), $"Moving item from {changes.oldIndex} to {changes.newIndex}");
                
            // Both items are read before any move, so each index refers to the list as it was when
            // the drag happened.
            var myMapModeItemFrom = MyMapModes.ElementAt(changes.oldIndex);
            var indexFrom = _mapModesSettings.MapModes.IndexOf(i => i.Id == myMapModeItemFrom.Id);
            var myMapModeItemTo = MyMapModes.ElementAt(changes.newIndex);
            var indexTo = _mapModesSettings.MapModes.IndexOf(i => i.Id == myMapModeItemTo.Id);
                

            var settings = await _mapModesManager.MoveItem(indexFrom, indexTo, AliveToken);

            _mapModesSettings = settings;
            
            // The visible list is updated with a batch move instead of a full rebuild. The item at
            // oldIndex moves to the position of the item at newIndex.
            await MyMapModes.BatchUpdate()
                .Move(ListPosition<MapModeItemViewModel>.ItemPos(MyMapModes[changes.oldIndex]), ListPosition<MapModeItemViewModel>.ItemPos(MyMapModes[changes.newIndex])).ApplyAsync(AliveToken);
        });
    }

    /// <summary>
    /// Save always acts on the active mode. An editable mode is saved in place and the lists
    /// rebuilt. A non-editable mode opens the create flow for a copy named CopyName, with
    /// activation controlled by activateMapModeIfCreated.
    /// </summary>
    private Task Save(bool activateMapModeIfCreated = true)
    {
        return ExecuteProtected(async () =>
        {
            var isFeatureEnabled = await IsFeatureEnabled(MembershipDiscoveryPlacements.VipMapModesCustomItem);

            if (!isFeatureEnabled)
            {
                return;
            }

            if (_mapModesSettings.ActiveMapMode.Editable)
            {
                var settings = await _mapModesManager.SaveMapModeChanges(_mapModesSettings.ActiveMapMode,
                    AliveToken);
                _mapModesSettings = settings;

                UserInteraction.LowPriorityAlert("Map Mode Saved Successfully", AlertLength.Long);

                await CreateMapModeItems();
            }
            else
            {
                var parameters = new MapModeCreateOrEditViewModel.Parameters
                {
                    IsEdit = false,
                    ActivateNewMapMode = activateMapModeIfCreated,
                    MapMode = _mapModesSettings.ActiveMapMode,
                    Name = _mapModesSettings.ActiveMapMode.CopyName
                };

                await NavigateToMapModeSaveViewModel(parameters, true, false);
            }
        });
    }

    /// <summary>
    /// The three move entries are always present. The save entries depend on whether this item is
    /// the active mode with changes. Details, Edit and Delete appear only for editable modes. For
    /// example, an active, changed, non-editable item gets the three moves plus "Save Changes as".
    /// </summary>
    private IEnumerable<MenuItem> GetMenuItems(MapModeItemViewModel mapModeItemViewModel)
    {
        yield return new MenuItem { Title = "Move to Top", Action = () => MoveToTop(mapModeItemViewModel) };
        yield return new MenuItem { Title = "Move Up", Action = () => MoveUp(mapModeItemViewModel) };
        yield return new MenuItem { Title = "Move Down", Action = () => MoveDown(mapModeItemViewModel) };

        if (_mapModesSettings.ActiveMapMode.Id == mapModeItemViewModel.Id &&
            _mapModesSettings.ActiveMapMode.HasUserChanges)
        {
            if (_mapModesSettings.ActiveMapMode.Editable)
            {
                yield return new MenuItem { Title = "Save Changes", Action = () => Save() };
            }

            yield return new MenuItem { Title = "Save Changes as", Action = () => SaveAsNewMapMode(mapModeItemViewModel) };
        }
        else
        {
            yield return new MenuItem { Title = "Save as New Map Mode", Action = () => SaveAsNewMapMode(mapModeItemViewModel) };
        }

        var mapMode = _mapModesSettings.MapModes.FirstOrDefault(m => m.Id == mapModeItemViewModel.Id);
        
        if (mapMode != null && mapMode.Editable)
        {
            yield return new MenuItem { Title = "Details", Action = () => ShowDetails(mapModeItemViewModel) };
            yield return new MenuItem { Title = "Edit", Action = () => Edit(mapModeItemViewModel) };
            yield return new MenuItem { Title = "Delete", Action = () => Delete(mapModeItemViewModel) };
        }
    }
    
    /// <summary>
    /// A null result from the editor leaves the snapshot and the lists untouched. A non-null result
    /// replaces the snapshot and rebuilds the lists.
    /// </summary>
    private async Task NavigateToMapModeSaveViewModel(MapModeCreateOrEditViewModel.Parameters parameters, bool canClose, bool canShowOnboarding)
    {
        var oldMapModesSettings = _mapModesSettings;
        var results = await NavigationService.Navigate<MapModeCreateOrEditViewModel,
            MapModeCreateOrEditViewModel.Parameters, MapModesSettings>(parameters);

        if (results != null)
        {
            _mapModesSettings = results;
            await CreateMapModeItems();
        }

        // A creation is detected by the mode count growing between the old and new snapshots; a
        // null result keeps the counts equal, so nothing here runs. For example, going from 3 to 4
        // modes triggers the delayed close when canClose is true.
        if (oldMapModesSettings.MapModes.Count() < _mapModesSettings.MapModes.Count())
        {
            if (canClose)
            {
                await TaskRunner.Delay(1000);
                await NavigationService.Close(this);
            }

            // The first-map-mode flag is cleared only after a creation and only when the caller
            // allows onboarding.
            if (Preferences.IsFirstMapMode && canShowOnboarding)
            {
                Preferences.IsFirstMapMode = false;
            }
        }
    }

    /// <summary>
    /// Membership is checked again after the upgrade overview, so the caller proceeds if the
    /// feature became enabled there.
    /// </summary>
    private async Task<bool> IsFeatureEnabled(MembershipDiscoveryPlacements placement)
    {
        if (!_membershipLevelService.IsEnabled(Feature.CustomMapModes))
        {
            await _membershipLevelService.NavigateToUpgradeOverviewAsync(Feature.CustomMapModes, placement);

            if (!_membershipLevelService.IsEnabled(Feature.CustomMapModes))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Badges on the existing items are updated first, and then both lists are rebuilt, since the
    /// own list depends on the feature. Change notifications are then raised for the two computed
    /// properties, which have no backing fields.
    /// </summary>
    private void OnMembershipChanged(MembershipLevelsChangedMessage obj)
    {
        ExecuteProtected(async () =>
        {
            foreach (var mapModeItemViewModel in MyMapModes.Concat(DiscoverMapModes))
            {
                var mapMode = _mapModesSettings.MapModes.First(m => m.Id == mapModeItemViewModel.Id);
                mapModeItemViewModel.ShowVipBadge = ShowVipBadge(mapMode);
            }            
            await CreateMapModeItems();
            await RaisePropertyChanged(nameof(ShowCreateNewMapModeVipBadge));
            await RaisePropertyChanged(nameof(ShowVipCard));
        });
    }

    /// <summary>
    /// The full settings are reloaded from the manager; the message's contents are not used.
    /// </summary>
    private Task OnMapModeDeletedMessage(MapModeDeletedMessage arg)
    {
        return ExecuteProtected(async () =>
        {
            _mapModesSettings = await _mapModesManager.GetMapModesSettings(AliveToken);
            await CreateMapModeItems();
        });
    }

    /// <summary>
    /// Same reload-and-rebuild as for deletion, since any update can change names, order or the
    /// active mode.
    /// </summary>
    private Task OnMapModeUpdatedMessage(MapModeUpdatedMessage arg)
    {
        return ExecuteProtected(async () =>
        {
            _mapModesSettings = await _mapModesManager.GetMapModesSettings(AliveToken);
            await CreateMapModeItems();
        });
    }
}
