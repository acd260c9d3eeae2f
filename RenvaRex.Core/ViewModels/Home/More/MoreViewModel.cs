/*
 * Drives the app's More menu screen: it builds a flat, sectioned list of menu entries, keeps the
 * header's name, picture and VIP card text current, and routes taps either to navigation or to the
 * logout, invite and review actions. BuildMoreMenu builds the whole list from Preferences, the FA
 * pages cache, membership state, remote configuration and the cached pending-group-requests flag.
 * Every change source (construction, search, cache, profile-independent membership changes or a
 * flipped pending-request flag) replaces MoreItems with a freshly built list rather than editing
 * it. Messenger subscriptions made in the constructor deliver those changes on the main thread,
 * while Initialize and each ViewAppearing refresh the pending-request flag from the groups
 * service. ItemSelected dispatches on an entry's Id first and falls back to the entry's own
 * navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.StyleManagement;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Auth;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages;
using RenvaRex.Core.Utilities.Monetization;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.BodyofWater;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Discounts;
using RenvaRex.Core.ViewModels.FAPages;
using RenvaRex.Core.ViewModels.FAPages.Utils;
using RenvaRex.Core.ViewModels.Favorites;
using RenvaRex.Core.ViewModels.FishSpecies;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Core.ViewModels.Help;
using RenvaRex.Core.ViewModels.InAppBrowser;
using RenvaRex.Core.ViewModels.MyProfile;
using RenvaRex.Core.ViewModels.MyProfile.Utils;
using RenvaRex.Core.ViewModels.Records;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Home.More;

public class MoreViewModel : BaseViewModel, IMoreItemsViewModel
{
    #region Constants

    /// <summary>
    /// These ids tag menu entries; ItemSelected matches only logout, invite friends and leave
    /// review, and every other tagged entry goes through the default navigation branch.
    /// </summary>
    public const string MORE_ID_LOGOUT = "MORE_ID_LOGOUT";
    public const string MORE_ID_INVITE_FRIENDS = "MORE_ID_INVITE_FRIENDS";
    public const string MORE_ID_FISHING_SPOTS = "MORE_ID_FISHING_SPOTS";
    public const string MORE_ID_MY_CATCHES = "MORE_ID_MY_CATCHES";
    public const string MORE_ID_MY_WAYPOINTS = "MORE_ID_MY_WAYPOINTS";
    public const string MORE_ID_FA_PAGE = "MORE_ID_FA_PAGE";
    public const string MORE_ID_LEAVE_REVIEW = "MORE_ID_LEAVE_REVIEW";
    public const string MORE_ID_GET_VIP = "MORE_ID_GET_VIP";
    public const string MORE_ID_MANAGE_VIP = "MORE_ID_MANAGE_VIP";
    public const string MORE_ID_VIP_GROUP = "MORE_ID_VIP_GROUP";

    #endregion

    #region Fields

    private readonly IRateUs _rateUs;
    private readonly ISharingMenu _sharingMenu;
    private readonly IShareMessageFactory _shareMessageFactory;
    private readonly IMyFAPagesCache _myFAPagesCache;
    private readonly ILogoutHelper _logoutHelper;
    private readonly IRemoteConfigurationService _remoteConfigurationService;
    private readonly IInAppProductsService _inAppProductsService;
    private readonly IBrandableCore _brandableCore;
    private readonly IGroupsService _groupsService;
    private readonly IMyMembershipEventTracking _myMembershipEventTracking;
    /// <summary>
    /// Last known result of the groups service check. It starts false, so any menu built before the
    /// first UpdatePendingRequests completes shows Explore Groups without the red marker.
    /// </summary>
    private bool _hasPendingRequests;

    #endregion

    #region Properties

    /// <summary>
    /// Recomputed from MembershipService on each read. OnMembershipChanged raises change
    /// notifications for this and VipCardSubtitle, because nothing else tells bindings that
    /// membership changed.
    /// </summary>
    public string VipCardTitle =>
        MembershipService.IsEnabled(MembershipType.VIP) ? "VIP MEMBER" : "BECOME A VIP MEMBER";
    public string VipCardSubtitle =>
        MembershipService.IsEnabled(MembershipType.VIP)
            ? "Explore and manage your membership"
            : "Take your fishing experience to the next level";

    private IEnumerable<MoreDataModel> _moreItems;

    /// <summary>
    /// Always replaced wholesale with a new sequence from BuildMoreMenu. The setter raises
    /// PropertyChanged unconditionally, unlike SetProperty, so bound lists refresh on every rebuild
    /// even when the entries are the same.
    /// </summary>
    public IEnumerable<MoreDataModel> MoreItems
    {
        set
        {
            _moreItems = value;
            RaisePropertyChanged(() => MoreItems);
        }
        get => _moreItems;
    }

    #region UserName

    private AttributedText _username;

    public AttributedText Username
    {
        get => _username;
        set => SetProperty(ref _username, value);
    }

    #endregion

    #region ProfilePicture

    private Media _profileMedia;

    public Media ProfileMedia
    {
        get => _profileMedia;
        set => SetProperty(ref _profileMedia, value);
    }

    #endregion

    /// <summary>
    /// Kept in fields for the view model's lifetime, since MvvmCross messenger subscriptions are
    /// weak by default and stop firing once their token is collected.
    /// </summary>
    private MvxSubscriptionToken _myFAPagesCacheChangedMessageToken;
    private MvxSubscriptionToken _membershipChangedSubscription;
    private MvxSubscriptionToken _anglerChangedToken;

    private IMvxCommand<MoreDataModel> _itemSelectedCommand;

    public IMvxCommand<MoreDataModel> ItemSelectedCommand => _itemSelectedCommand;

    private IMvxCommand _profileClickCommand;

    public IMvxCommand ProfileClickCommand => _profileClickCommand;

    public IMvxCommand ProfileEditClickCommand { get; }
    
    public IMvxCommand VipCardClickCommand { get; }

    public IMvxCommand InviteFriendsCommand { get; }

    public IMembershipLevelViewModelComponent MembershipLevelViewModelComponent { get; }

    #endregion

    #region Constructor

    /// <summary>
    /// The first menu is built here while _hasPendingRequests is still false, and the messenger
    /// subscriptions are made last, after the header state they update has been set.
    /// </summary>
    public MoreViewModel(
        ICoreServices coreServices,
        ISharingMenu sharingMenu,
        IShareMessageFactory shareMessageFactory,
        IRateUs rateUs,
        IMyFAPagesCache myFAPagesCache,
        ILogoutHelper logoutHelper,
        IRemoteConfigurationService remoteConfigurationService,
        IMembershipLevelViewModelComponent membershipLevelViewModelComponent,
        IInAppProductsService inAppProductsService,
        IBrandableCore brandableCore,
        IGroupsService groupsService,
        IMyMembershipEventTracking myMembershipEventTracking) : base(coreServices)
    {
        _rateUs = rateUs;
        _sharingMenu = sharingMenu;
        _shareMessageFactory = shareMessageFactory;
        _myFAPagesCache = myFAPagesCache;
        _logoutHelper = logoutHelper;
        _remoteConfigurationService = remoteConfigurationService;
        _inAppProductsService = inAppProductsService;
        _brandableCore = brandableCore;
        _groupsService = groupsService;
        _myMembershipEventTracking = myMembershipEventTracking;
        MembershipLevelViewModelComponent = membershipLevelViewModelComponent;

        _itemSelectedCommand = new FAMvxAsyncCommand<MoreDataModel>(ItemSelected);
        _profileClickCommand = new FAMvxAsyncCommand(ShowAnglerProfile);
        ProfileEditClickCommand = new FAMvxAsyncCommand(ProfileEditClick);
        VipCardClickCommand = new FAMvxAsyncCommand(VipCardClick);

        MoreItems = BuildMoreMenu();

        InviteFriendsCommand = new FAMvxCommand(() => InviteFriends());

        // The display name is "First Last" from Preferences, decorated according to the current
        // membership levels. OnAnglerChanged later recomputes it from the profile carried by the
        // message.
        Username = AttributedText.FromLevels($"{Preferences.FirstName} {Preferences.LastName}",
            MembershipService.Levels);
        // Stored profile media is used only when it reports HasImage. Null media, or media without
        // an image, falls back to the style's empty-profile image.
        ProfileMedia = Preferences.ProfileMedia?.HasImage == true
            ? Preferences.ProfileMedia
            : StyleManager.KeyEmptyProfileImageName;
        ViewName = "More";
        ShouldTrackScreenView = true;
        ViewNameForScreenTracking = "More Menu";

        // All three handlers run on the main thread because they set bound properties.
        _myFAPagesCacheChangedMessageToken = Messenger.SubscribeOnMainThread<MyFAPagesCacheChangedMessage>(OnMyFAPagesCacheChangedMessage);
        _anglerChangedToken =  Messenger.SubscribeOnMainThread<MyProfileChangedMessage>(OnAnglerChanged);
        _membershipChangedSubscription = Messenger.SubscribeOnMainThread<MembershipLevelsChangedMessage>(OnMembershipChanged);
    }

    /// <summary>
    /// Sets up the VIP component for the More-menu card placement before base initialization. It
    /// then awaits the first pending-requests check, so the Groups marker can appear once that
    /// check completes.
    /// </summary>
    public override async Task Initialize()
    {
        MembershipLevelViewModelComponent.Initialize(MembershipDiscoveryPlacements.VipMoreMenuCard, AliveToken);
        await base.Initialize();
        await UpdatePendingRequests();
    }

    public override void ViewAppearing()
    {
        base.ViewAppearing();
        // Re-checks pending group requests each time the view appears, so returning from Groups
        // can add or clear the marker. FireAndForget keeps the appearing path from waiting on the
        // groups service call.
        UpdatePendingRequests().FireAndForget();
    }

    /// <summary>
    /// Rebuilds only when the flag actually flips. For example, false to true adds the red marker
    /// and passes HasPendingRequests = true to Groups, while an unchanged result leaves MoreItems
    /// untouched. The rebuild passes no search text, so the full list replaces any filtered one.
    /// </summary>
    public async Task UpdatePendingRequests()
    {
        var old = _hasPendingRequests;
        _hasPendingRequests = await _groupsService.HasPendingRequests(AliveToken);
        if (old != _hasPendingRequests)
        {
            MoreItems = BuildMoreMenu();
        }
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// Any change to the cached FA pages rebuilds the whole menu, so the Pages section matches the
    /// cache.
    /// </summary>
    private void OnMyFAPagesCacheChangedMessage(MyFAPagesCacheChangedMessage obj)
    {
        MoreItems = BuildMoreMenu();
    }

    /// <summary>
    /// Rebuilds the header from the profile carried by the message. A missing first or last name
    /// leaves an empty part around the space, and the picture falls back to the empty-profile image
    /// exactly as in the constructor.
    /// </summary>
    private void OnAnglerChanged(MyProfileChangedMessage message)
    {
        Username = AttributedText.FromLevels($"{message.MyProfile?.FirstName} {message.MyProfile?.LastName}",
            message.MyProfile.AccountLevel);
        ProfileMedia = message.MyProfile?.ProfileImage?.HasImage == true
            ? message.MyProfile.ProfileImage
            : StyleManager.KeyEmptyProfileImageName;
    }

    /// <summary>
    /// The VIP card strings are computed properties, so they are re-announced here. The menu is
    /// rebuilt because the My Waypoints label's VIP badge depends on membership advertising state.
    /// </summary>
    private void OnMembershipChanged(MembershipLevelsChangedMessage obj)
    {
        ExecuteProtected(() =>
        {
            RaisePropertyChanged(nameof(VipCardTitle));
            RaisePropertyChanged(nameof(VipCardSubtitle));
            MoreItems = BuildMoreMenu();
        });
    }

    #region Listeners

    /// <summary>
    /// Special ids win over navigation: the Invite Friends entry also has a ViewModelType, but its
    /// id routes it to InviteFriends(true), so it never navigates. FA page entries, Fishing Logs
    /// entries and Discover entries reach the default branch and navigate only when a ViewModelType
    /// is set.
    /// </summary>
    private async Task ItemSelected(MoreDataModel item)
    {
        switch (item.Id)
        {
            case MORE_ID_LOGOUT:
                await Logout();
                break;
            case MORE_ID_INVITE_FRIENDS:
                InviteFriends(true);
                break;
            case MORE_ID_LEAVE_REVIEW:
                _rateUs.GoToReviewPage();
                break;
            default:
                if (item.ViewModelType != null)
                {
                    await item.Navigate(NavigationService);
                }
                break;
        }
    }

    /// <summary>
    /// The flag only changes the label sent to MarketingTracker: true comes from the menu entry
    /// ("More Menu") and false from InviteFriendsCommand ("More Menu Top Toolbar"). Tracking starts
    /// before the share sheet opens with the add-friends message in Invite mode.
    /// </summary>
    private void InviteFriends(bool isCalledFromItem = false)
    {
        ExecuteProtected(() =>
        {
            MarketingTracker.StartTrackingInvite(isCalledFromItem ? "More Menu" : "More Menu Top Toolbar");
            var message = _shareMessageFactory.GetAddFriendsMessage();
                
            _sharingMenu.Show(this, message, SharingMenuMode.Invite);
        });
    }

    #endregion

    /// <summary>
    /// The finally block runs whether or not the helper throws. The loading indicator is always
    /// hidden and the login screen is always requested, so a failing logout call is only logged.
    /// </summary>
    public async Task Logout()
    {
        try
        {
            LoadingService.ShowLoading();
            await _logoutHelper.Logout();
        }
        catch (Exception e)
        {
            Log.Exception(e);
        }
        finally
        {
            LoadingService.HideLoading();
            ShowLoginViewModel();
        }
    }

    /// <summary>
    /// Builds the user's own profile model from Preferences plus the current membership levels. It
    /// opens AnglerProfileViewModel with no LandingPage, unlike the Fishing Logs entries built in
    /// BuildMoreMenu.
    /// </summary>
    private async Task ShowAnglerProfile()
    {
        var model = new AnglerDetailModel
        {
            Id = Preferences.UserId,
            ProfileImage = Preferences.ProfileMedia,
            FirstName = Preferences.FirstName,
            LastName = Preferences.LastName,
            UserName = Preferences.UserName,
            AccountLevel = MembershipService.Levels
        };
        var parameters = new AnglerProfileViewModel.Parameters
        {
            AnglerProfile = model,
        };

        await NavigationService.Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(parameters);
    }
    
    /// <summary>
    /// Non-members go to the upgrade overview tagged with the More-menu card placement. Members get
    /// a tracked membership-view event, then their membership screen. This check goes through the
    /// component, while the card texts read MembershipService directly.
    /// </summary>
    private Task VipCardClick()
    {
        return ExecuteProtected(async () =>
        {
            if (!MembershipLevelViewModelComponent.IsMembershipEnabled(MembershipType.VIP))
            {
                await MembershipLevelViewModelComponent.NavigateToUpgradeOverviewAsync(null, MembershipDiscoveryPlacements.VipMoreMenuCard);
            }
            else
            {
                _myMembershipEventTracking.TrackVipMembershipView();
                await NavigationService.Navigate<MyMembershipViewModel>();
            }
        });
    }

    private async Task ProfileEditClick()
    {
        await NavigationService.Navigate<MyProfileHomeViewModel>();
    }

    /// <summary>
    /// Filtering works by rebuilding with the search text. The returned Task has already completed,
    /// since no asynchronous work happens.
    /// </summary>
    public override Task SearchAsync(string searchText)
    {
        MoreItems = BuildMoreMenu(searchText);
        return Task.FromResult(0);
    }

    /// <summary>
    /// Returns headers and entries in display order as one flat list, and each entry's Parent is
    /// the header created just before it. Because sectionHeader is reassigned section by section,
    /// each entry must be created after its own header and before the next header replaces the
    /// variable.
    /// </summary>
    public IEnumerable<MoreDataModel> BuildMoreMenu(string searchText = null)
    {
        // Shared by every Fishing Logs entry. Unlike ShowAnglerProfile, it sets no AccountLevel.
        var profileModel = new AnglerDetailModel
        {
            Id = Preferences.UserId,
            ProfileImage = Preferences.ProfileMedia,
            FirstName = Preferences.FirstName,
            LastName = Preferences.LastName,
            UserName = Preferences.UserName
        };

        var sections = new List<MoreDataModel>();
        // The leading header has an empty SectionName and no entries attached to it.
        var sectionHeader = new MoreDataModel
        {
            SectionName = "",
            IsSectionHeader = true
        };
        sections.Add(sectionHeader);

        // Fishing Pages
        if (Preferences.FAPages?.Any() == true)
        {
            // The section appears only when Preferences lists FA pages, but its entries come from
            // _myFAPagesCache.Get(), so the header can show with no entries under it if the cache
            // returns none.
            sectionHeader = new MoreDataModel
            {
                SectionName = Strings.Pages,
                IsSectionHeader = true
            };
            sections.Add(sectionHeader);

            foreach (var faPage in _myFAPagesCache.Get())
            {
                // Each page is copied into a new FAPage carrying only Id, Name and ProfilePhoto.
                // Every page entry shares MORE_ID_FA_PAGE, so ItemSelected navigates it through
                // its default branch.
                var parameters = new FAPageDetailsViewModel.Parameters
                {
                    FAPage = new FAPage
                    {
                        Id = faPage.Id,
                        Name = faPage.Name,
                        ProfilePhoto = faPage.ProfilePhoto
                    }
                };

                var item = new MoreDataModel<FAPageDetailsViewModel.Parameters>
                {
                    Name = faPage.Name,
                    Type = MoreType.Forecast,
                    Image = faPage.ProfilePhoto,
                    ViewModelType = typeof(FAPageDetailsViewModel),
                    Id = MORE_ID_FA_PAGE,
                    Parent = sectionHeader,
                    LaunchArgs = parameters
                };

                sections.Add(item);
            }
        }

        sectionHeader = new MoreDataModel
        {
            SectionName = Strings.FishingLogs,
            IsSectionHeader = true
        };
        sections.Add(sectionHeader);

        // Each Fishing Logs entry opens AnglerProfileViewModel for the current user, differing
        // only in LandingPage: Catches, Waypoints, FishingSpots, FishingReports or Gear.
        var myCatchesParams = new AnglerProfileViewModel.Parameters
        {
            AnglerProfile = profileModel,
            LandingPage = AnglerProfileViewModel.PageTypes.Catches
        };
        var item2 = new MoreDataModel<AnglerProfileViewModel.Parameters>
        {
            Name = Strings.MyCatches,
            Type = MoreType.FishingReports,
            Image = new Media { MediaUri = "catches_icon" },
            ViewModelType = typeof(AnglerProfileViewModel),
            Id = MORE_ID_MY_CATCHES,
            Parent = sectionHeader,
            LaunchArgs = myCatchesParams
        };
        sections.Add(item2);

        var myWaypointsParams = new AnglerProfileViewModel.Parameters
        {
            AnglerProfile = profileModel,
            LandingPage = AnglerProfileViewModel.PageTypes.Waypoints
        };
        // A VIP text image is appended while the VIP waypoints card placement is advertisable. The
        // rebuild in OnMembershipChanged keeps this badge in step with membership.
        item2 = new MoreDataModel<AnglerProfileViewModel.Parameters>
        {
            Name =
                (MembershipService.IsAdvertisable(MembershipDiscoveryPlacements.VipAnglerWaypointsCard)
                    ? AttributedText.FromBuilder().Add(Strings.MyWaypoints).Add(TextImagesEnum.VIP).Build()
                    : AttributedText.FromBuilder().Add(Strings.MyWaypoints).Build()),
            Type = MoreType.Waypoints,
            Image = new Media { MediaUri = "waypoints_list_icon" },
            ViewModelType = typeof(AnglerProfileViewModel),
            Id = MORE_ID_MY_WAYPOINTS,
            Parent = sectionHeader,
            LaunchArgs = myWaypointsParams
        };
        sections.Add(item2);

        var myFishingSpots = new AnglerProfileViewModel.Parameters
        {
            AnglerProfile = profileModel,
            LandingPage = AnglerProfileViewModel.PageTypes.FishingSpots
        };
        item2 = new MoreDataModel<AnglerProfileViewModel.Parameters>
        {
            Name = Strings.MyFishingSpots,
            Type = MoreType.FishingReports,
            Image = new Media { MediaUri = "fishingspot_default_icon" },
            ViewModelType = typeof(AnglerProfileViewModel),
            Id = MORE_ID_FISHING_SPOTS,
            Parent = sectionHeader,
            LaunchArgs = myFishingSpots
        };
        sections.Add(item2);

        var myFishingReporsParams = new AnglerProfileViewModel.Parameters
        {
            AnglerProfile = profileModel,
            LandingPage = AnglerProfileViewModel.PageTypes.FishingReports
        };
        item2 = new MoreDataModel<AnglerProfileViewModel.Parameters>
        {
            Name = Strings.MyFishingReports,
            Type = MoreType.FishingReports,
            Image = new Media { MediaUri = "fishing_reports_icon" },
            ViewModelType = typeof(AnglerProfileViewModel),
            Parent = sectionHeader,
            LaunchArgs = myFishingReporsParams
        };
        sections.Add(item2);

        var myGearParams = new AnglerProfileViewModel.Parameters
        {
            AnglerProfile = profileModel,
            LandingPage = AnglerProfileViewModel.PageTypes.Gear
        };
        item2 = new MoreDataModel<AnglerProfileViewModel.Parameters>
        {
            Name = Strings.MyGear,
            Type = MoreType.FishingReports,
            Image = new Media { MediaUri = "tackle_gear_icon" },
            ShowInTab = false,
            ViewModelType = typeof(AnglerProfileViewModel),
            Parent = sectionHeader,
            LaunchArgs = myGearParams
        };
        sections.Add(item2);

        var myFavorites = new MoreDataModel<FavoritesViewModel.Parameters>
        {
            Name = Strings.MyFavorites,
            Type = MoreType.Favorites,
            Image = new Media { MediaUri = "ic_bookmark" },
            ShowInTab = false,
            ViewModelType = typeof(FavoritesViewModel),
            LaunchArgs = new FavoritesViewModel.Parameters(ListMode.NoPick, false),
            Parent = sectionHeader
        };
        sections.Add(myFavorites);

        sectionHeader = new MoreDataModel
        {
            SectionName = Strings.Discover,
            IsSectionHeader = true
        };
        sections.Add(sectionHeader);

        // The store entry opens a fixed address in the in-app browser.
        var inAppBrowserParams = new InAppBrowserViewModel.Parameters()
        {
            Url = "https://store.example"
        };
        var findStore = new MoreDataModel<InAppBrowserViewModel.Parameters>
        {
            Name = Strings.RenvaRexStore,
            Type = MoreType.Discover,
            Image = new Media { MediaUri = "store_icon" },
            ViewModelType = typeof(InAppBrowserViewModel),
            LaunchArgs = inAppBrowserParams,
            Parent = sectionHeader
        };
        sections.Add(findStore);

        var findAnglers = new MoreDataModel
        {
            Name = Strings.FindAnglers,
            Type = MoreType.Discover,
            Image = new Media { MediaUri = "anglers_default_icon" },
            ViewModelType = typeof(FindAnglersViewModel),
            Parent = sectionHeader
        };
        sections.Add(findAnglers);

        var findDiscounts = new MoreDataModel
        {
            Name = Strings.IndustryDiscounts,
            Type = MoreType.Discover,
            Image = new Media { MediaUri = "industry_discounts_icon" },
            ViewModelType = typeof(DiscountsViewModel),
            Parent = sectionHeader
        };
        sections.Add(findDiscounts);

        // With pending requests, the label is followed by the icon_red image at 0.7 scale. The
        // same flag goes to GroupsViewModel through its parameters, so the label and the target
        // screen agree.
        var attributedText = AttributedText
            .FromBuilder()
            .Add(Strings.ExploreGroups);
        if (_hasPendingRequests)
        {
            attributedText = attributedText.Add(MediaResourceText.FromName("icon_red", 0.7f));
        }

        var findGroups = new MoreDataModel<GroupsViewModel.Parameters>
        {
            Name = attributedText.Build(),
            Type = MoreType.Discover,
            Image = new Media { MediaUri = "groups_default_icon" },
            ViewModelType = typeof(GroupsViewModel),
            LaunchArgs = new GroupsViewModel.Parameters
            {
                HasPendingRequests = _hasPendingRequests
            },
            Parent = sectionHeader
        };
        sections.Add(findGroups);

        var findFAPages = new MoreDataModel
        {
            Name = Strings.ExplorePages,
            Type = MoreType.Discover,
            Image = new Media { MediaUri = "fa_pages" },
            ViewModelType = typeof(FAPagesViewModel),
            Parent = sectionHeader
        };
        sections.Add(findFAPages);

        var findSpecies = new MoreDataModel
        {
            Name = Strings.LookupFishSpecies,
            Type = MoreType.Discover,
            Image = new Media { MediaUri = "species_default_icon" },
            ViewModelType = typeof(FishSpeciesListViewModel),
            Parent = sectionHeader
        };
        sections.Add(findSpecies);

        var findNearbyWaters = new MoreDataModel
        {
            Name = Strings.NearbyWaters,
            Type = MoreType.Discover,
            Image = new Media { MediaUri = "bow_default_icon" },
            ViewModelType = typeof(BodyOfWaterListViewModel),
            Parent = sectionHeader
        };
        sections.Add(findNearbyWaters);

        sectionHeader = new MoreDataModel
        {
            SectionName = "Records",
            IsSectionHeader = true
        };
        sections.Add(sectionHeader);

        // The IGFA entry starts the records filters with StartIGFA(), while All Fishing Records
        // below uses Start().
        var globalRecord = new MoreDataModel<RecordsFiltersViewModel.Parameters>
        {
            Name = "IGFA™ World Records",
            Type = MoreType.RecordsIGFA,
            Image = new Media { MediaUri = "igfa_world_records_icon" },
            ViewModelType = typeof(RecordsFiltersViewModel),
            Parent = sectionHeader,
            LaunchArgs = RecordsFiltersViewModel.Parameters.StartIGFA()
        };
        sections.Add(globalRecord);

        // The rules and submit URLs are read from remote configuration on every rebuild, so a
        // changed value shows the next time the menu is rebuilt.
        var IGFARules = new MoreDataModel<InAppBrowserViewModel.Parameters>
        {
            Name = "IGFA™ Rules",
            Type = MoreType.Records,
            Image = new Media { MediaUri = "rules_icon" },
            ViewModelType = typeof(InAppBrowserViewModel),
            Parent = sectionHeader,
            LaunchArgs = new InAppBrowserViewModel.Parameters()
            {
                Url = _remoteConfigurationService.GetString("IGFA_rules_url")
            }
        };
        sections.Add(IGFARules);

        var IGFASumbit = new MoreDataModel<InAppBrowserViewModel.Parameters>
        {
            Name = "Submit IGFA Record Catch",
            Type = MoreType.Records,
            Image = new Media { MediaUri = "submit_form_icon" },
            ViewModelType = typeof(InAppBrowserViewModel),
            Parent = sectionHeader,
            LaunchArgs = new InAppBrowserViewModel.Parameters()
            {
                Url = _remoteConfigurationService.GetString("IGFA_submit_url")
            }
        };
        sections.Add(IGFASumbit);

        var myRecords = new MoreDataModel<RecordsFiltersViewModel.Parameters>
        {
            Name = "All Fishing Records",
            Type = MoreType.Records,
            Image = new Media { MediaUri = "medal_icon" },
            ViewModelType = typeof(RecordsFiltersViewModel),
            Parent = sectionHeader,
            LaunchArgs = RecordsFiltersViewModel.Parameters.Start()
        };

        sections.Add(myRecords);

        sectionHeader = new MoreDataModel
        {
            SectionName = Strings.Preferences,
            IsSectionHeader = true
        };
        sections.Add(sectionHeader);

        // Its ViewModelType is never used, because ItemSelected intercepts MORE_ID_INVITE_FRIENDS
        // before the default branch.
        var inviteFriends = new MoreDataModel
        {
            Name = Strings.InviteFriends,
            Type = MoreType.Preferences,
            Image = new Media { MediaUri = "add_angler_icon_black" },
            Id = MORE_ID_INVITE_FRIENDS,
            ViewModelType = typeof(MyProfileHomeViewModel),
            Parent = sectionHeader
        };
        sections.Add(inviteFriends);

        // The only entry with an int argument. LaunchArgs 1 is passed to MyProfileHomeViewModel,
        // whereas ProfileEditClick opens that view model without arguments.
        var privacySettings = new MoreDataModel<int>
        {
            Name = Strings.Privacy,
            Type = MoreType.Preferences,
            Image = new Media { MediaUri = "privacy_default_icon" },
            ShowInTab = false,
            ViewModelType = typeof(MyProfileHomeViewModel),
            LaunchArgs = 1,
            Parent = sectionHeader
        };
        sections.Add(privacySettings);

        var help = new MoreDataModel
        {
            Name = Strings.Help,
            Type = MoreType.Preferences,
            Image = new Media { MediaUri = "help_icon" },
            ViewModelType = typeof(HelpViewModel),
            Parent = sectionHeader
        };

        sections.Add(help);

        // It has no ViewModelType, so selection works only through MORE_ID_LEAVE_REVIEW, which
        // opens the review page.
        var leaveReview = new MoreDataModel
        {
            Name = Strings.LeaveAReview,
            Type = MoreType.Preferences,
            Image = new Media { MediaUri = "icon_review_active" },
            Id = MORE_ID_LEAVE_REVIEW,
            Parent = sectionHeader
        };

        sections.Add(leaveReview);

        sectionHeader = new MoreDataModel
        {
            SectionName = Strings.Account,
            IsSectionHeader = true
        };
        sections.Add(sectionHeader);

        // Handled by its Id in ItemSelected, which runs Logout.
        var logout = new MoreDataModel
        {
            Name = Strings.LogOut,
            Type = MoreType.Account,
            Image = new Media { MediaUri = "ic_logout" },
            Id = MORE_ID_LOGOUT,
            Parent = sectionHeader
        };
        sections.Add(logout);

        // Headers always pass the filter, so a search can leave headers with nothing under them.
        // Matching is case-insensitive because both sides are upper-cased; for example, "igfa"
        // keeps "IGFA™ Rules". The Where is deferred, so the filter runs again each time MoreItems
        // is enumerated.
        return sections.Where(i => i.IsSectionHeader || searchText == null ||
                                            i.Name.ToString().ToUpper().Contains(searchText.ToUpper()));
    }

    #endregion
}
