/*
 * Feeds the membership benefits section with three lists of MyMembershipItemViewModel. VIP
 * features and the members-only club are built from static data when the instance is created,
 * while membership discounts stay empty until InitializeAsync loads them from the discounts
 * service. Each list has its own command: VIP feature selection looks up a deep-link target by the
 * item's Id in a map built in the constructor, discount selection opens discount details in a
 * bottom sheet, and club selection opens a group whose Id comes from remote configuration. Every
 * handler and loader runs its work inside ExecuteProtected from the base component.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Discounts;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Discounts;
using RenvaRex.Core.Utilities.DeepLinking;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Discounts;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Core.ViewModels.MyProfile.Data;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using PresentationValueKeys = RenvaRex.Core.CustomMvx.PresentationValueKeys;
using RenvaRex.Core.Utilities.Messages;

namespace RenvaRex.Core.ViewModels.MyProfile.Components;

public class MyMembershipBenefitsViewModelComponent : BaseViewModelComponent, IMyMembershipBenefitsViewModelComponent
{
    private readonly IDiscountsService _discountsService;
    private readonly IRemoteConfigurationService _remoteConfigurationService;
    private readonly IMapModesManager _mapModesManager;
    private readonly IDeepLinkingNavigator _deepLinkingNavigator;
    private readonly IDeviceInfoPlugin _deviceInfo;

    public string VipFeaturesTitle { get; set; }
    public string MembershipDiscountsTitle { get; set; }
    public string MembersOnlyClubTitle { get; set; }

    public IMvxAsyncCommand<MyMembershipItemViewModel> VipFeatureItemSelectedCommand { get; private set; }
    public IMvxAsyncCommand<MyMembershipItemViewModel> DiscountItemSelectedCommand { get; private set; }
    public IMvxAsyncCommand<MyMembershipItemViewModel> ExclusiveClubItemSelectedCommand { get; private set; }
    public IMvxAsyncCommand ViewAllDiscountsCommand { get; private set; }

    /// <summary>
    /// Built by CreateVipFeatures during field initialisation, before the constructor body runs.
    /// The static Id constants below are initialised before any instance exists, so the items
    /// already carry their Ids.
    /// </summary>
    public FAObservableCollection<MyMembershipItemViewModel> VipFeatures { get; } = new(CreateVipFeatures());
    /// <summary>
    /// Starts empty; CreateMembershipDiscounts fills it with at most five offers.
    /// </summary>
    public FAObservableCollection<MyMembershipItemViewModel> MembershipDiscounts { get; } = [];
    /// <summary>
    /// Holds one item without an Id; ExclusiveClubItemSelected does not read the selected item.
    /// </summary>
    public FAObservableCollection<MyMembershipItemViewModel> MembersOnlyClub { get; } = new(CreateMembersOnlyClub());

    /// <summary>
    /// These Ids are shared by the VIP feature items and the keys of _idToUrlMap.
    /// VipFeatureItemSelected matches on them, and EXACT_CATCH_LOCATIONS_ID also triggers a pin
    /// update.
    /// </summary>
    private static readonly string EXACT_CATCH_LOCATIONS_ID = "EXACT_CATCH_LOCATIONS_ID";
    private static readonly string PRIVATE_WAYPOINTS_ID = "PRIVATE_WAYPOINTS_ID";
    private static readonly string PRO_MAP_LAYERS_ID = "PRO_MAP_LAYERS_ID";
    private static readonly string PERSONALIZED_MAP_MODES_ID = "PERSONALIZED_MAP_MODES_ID";
    private static readonly string NO_ADS_ID = "NO_ADS_ID";

    /// <summary>
    /// Maps each VIP feature Id to the deep-link target that opens on selection; an Id missing from
    /// the map makes selection do nothing.
    /// </summary>
    private Dictionary<string, string> _idToUrlMap;

    public MyMembershipBenefitsViewModelComponent(
        ICoreServices coreServices,
        IDiscountsService discountsService,
        IRemoteConfigurationService remoteConfigurationService,
        IMapModesManager mapModesManager,
        IDeepLinkingNavigator deepLinkingNavigator,
        IDeviceInfoPlugin deviceInfo) : base(coreServices)
    {
        _discountsService = discountsService;
        _remoteConfigurationService = remoteConfigurationService;
        _mapModesManager = mapModesManager;
        _deepLinkingNavigator = deepLinkingNavigator;
        _deviceInfo = deviceInfo;

        VipFeaturesTitle = "VIP Features";
        MembershipDiscountsTitle = "Membership discounts";
        MembersOnlyClubTitle = "Members-Only club";

        VipFeatureItemSelectedCommand = new FAMvxAsyncCommand<MyMembershipItemViewModel>(VipFeatureItemSelected);
        DiscountItemSelectedCommand = new FAMvxAsyncCommand<MyMembershipItemViewModel>(DiscountItemSelected);
        ExclusiveClubItemSelectedCommand = new FAMvxAsyncCommand<MyMembershipItemViewModel>(ExclusiveClubItemSelected);
        ViewAllDiscountsCommand = new FAMvxAsyncCommand(ViewAllDiscounts);

        // The private waypoints target includes the user id, which is read from preferences once
        // here, at construction; the string is not rebuilt later.
        _idToUrlMap = new Dictionary<string, string>
        {
            [EXACT_CATCH_LOCATIONS_ID] = "https://www.renvarex.example/map",
            [PRO_MAP_LAYERS_ID] = "https://www.renvarex.example/map/settings",
            [PRIVATE_WAYPOINTS_ID] = "https://www.renvarex.example/angler/" + _coreServices.Preferences.UserId + "?tab=waypoints",
            [NO_ADS_ID] = "https://www.renvarex.example/settings",
            [PERSONALIZED_MAP_MODES_ID] = "https://www.renvarex.example/map/modes",
        };
    }

    /// <summary>
    /// Only the discounts list needs loading. CreateMembershipDiscounts wraps its own work in
    /// ExecuteProtected as well, so this call nests one ExecuteProtected inside another.
    /// </summary>
    public Task InitializeAsync(CancellationToken cancellationToken)
    {
        return ExecuteProtected(async () =>
        {
            await CreateMembershipDiscounts(cancellationToken);
        });
    }
    private Task DiscountItemSelected(MyMembershipItemViewModel item)
    {
        return ExecuteProtected(async () =>
        {
            // A null item, or one without an Id, is ignored and no details sheet opens.
            if (item?.Id != null)
            {
                // The Id is the offer's DiscountId, copied by ConvertToMyMembershipItemViewModel;
                // the BottomSheetBundle key selects how the details view is presented.
                await _coreServices.NavigationService.Navigate<DiscountDetailsViewModel, DiscountDetailsViewModel.Parameters>(new DiscountDetailsViewModel.Parameters
                {
                    DiscountId = item.Id
                }, PresentationValueKeys.BottomSheetBundle);
            }
        });
    }
    private Task VipFeatureItemSelected(MyMembershipItemViewModel item)
    {
        return ExecuteProtected(async () =>
        {
            // Only Ids present in _idToUrlMap lead anywhere. NO_ADS_ID is in the map, so selecting
            // it still opens its settings target, while an Id that is not a key falls through with
            // no effect.
            if (_idToUrlMap.TryGetValue(item.Id, out string url))
            {
                // The pin update is awaited before navigating, so the updated map mode is
                // published before the map link opens.
                if (item.Id == EXACT_CATCH_LOCATIONS_ID)
                {
                    // CancellationToken.None means this update cannot be cancelled from the
                    // selection path.
                    await EnableExactCatchLocation(CancellationToken.None);
                }
                await _deepLinkingNavigator.Navigate(url, skipHome: true);
                return;
            }
        });
    }
    /// <summary>
    /// Fetches the current map mode settings and adds pins for catches, locations, reports and
    /// photo posts to the active mode's data settings. It then publishes MapModeUpdatedMessage with
    /// that active mode so that subscribers can react to the change.
    /// </summary>
    private async Task EnableExactCatchLocation(CancellationToken cancellationToken)
    {
        var mapModesSettings = await _mapModesManager.GetMapModesSettings(cancellationToken);
        mapModesSettings.ActiveMapMode.DataSettings.AddPins(
            EntityType.Catch,
            EntityType.Location,
            EntityType.Report,
            EntityType.PhotoPost);

        _coreServices.Messenger.Publish(new MapModeUpdatedMessage(this, mapModesSettings.ActiveMapMode));
    }
    private Task ExclusiveClubItemSelected(MyMembershipItemViewModel item)
    {
        return ExecuteProtected(async () =>
        {
            // Only the Id is filled in, taken from the remote configuration key "vip_group_id";
            // the selected item is not used.
            var group = new Group
            {
                Id = _remoteConfigurationService.GetString("vip_group_id")
            };

            await _coreServices.NavigationService.Navigate<GroupDetailsViewModel, GroupDetailsViewModel.Parameters>(new GroupDetailsViewModel.Parameters
            {
                Group = group,
            });
        });
    }
    private Task ViewAllDiscounts()
    {
        return ExecuteProtected(async () =>
        {
            await _coreServices.NavigationService.Navigate<DiscountsViewModel>();
        });
    }
    private Task CreateMembershipDiscounts(CancellationToken cancellationToken)
    {
        return ExecuteProtected(async () =>
        {
            var offers = await _discountsService.GetOffers(cancellationToken);
            // Keeps at most the first five offers, in the order the service returns them. Fewer
            // offers give a shorter list, and no offers give an empty one.
            var vms = offers
                .Take(5)
                .Select(ConvertToMyMembershipItemViewModel)
                .ToList();
            // Hands the mapped items to the collection through SwitchToAsync, passing on the same
            // cancellation token.
            await MembershipDiscounts.SwitchToAsync(vms, cancellationToken: cancellationToken);
        });
    }

    /// <summary>
    /// Maps one offer to a list item: the brand name becomes the title and the offer title becomes
    /// the subtitle. A null Brand leaves both Title and Image null. HasAction is set to true and
    /// MaxLines to 2.
    /// </summary>
    private MyMembershipItemViewModel ConvertToMyMembershipItemViewModel(DiscountModel discountModel)
    {
        return new MyMembershipItemViewModel
        {
            Id = discountModel.DiscountId,
            Title = discountModel.Brand?.Name,
            Subtitle = discountModel.Title,
            Image = discountModel.Brand?.Photo,
            HasAction = true,
            MaxLines = 2,
        };
    }

    /// <summary>
    /// Builds the five fixed VIP feature items; each MediaUri holds a plain name rather than a full
    /// URI. Only the No Ads item sets HasAction, to false, and the others keep the property
    /// default.
    /// </summary>
    private static List<MyMembershipItemViewModel> CreateVipFeatures()
    {
        return
        [
            new MyMembershipItemViewModel
            {
                Id = EXACT_CATCH_LOCATIONS_ID,
                Title = "Exact Catch Locations",
                Subtitle = "Fish smarter with exclusive access to real catch locations around you",
                Image = new Media { MediaUri = "vip_membership_exact_catch_location" }
            },
            new MyMembershipItemViewModel
            {
                Id = PRIVATE_WAYPOINTS_ID,
                Title = "Private Waypoints",
                Subtitle = "Mark your secret spots, and keep them safe just for you",
                Image = new Media { MediaUri = "vip_membership_private_waypoints" }
            },
            new MyMembershipItemViewModel
            {
                Id = PRO_MAP_LAYERS_ID,
                Title = "Pro Map Layers",
                Subtitle = "Toggle on depth and contour layers for a pro's view of the water",
                Image = new Media { MediaUri = "vip_membership_pro_map_layers" }
            },
            new MyMembershipItemViewModel
            {
                Id = PERSONALIZED_MAP_MODES_ID,
                Title = "Personalized Map Modes",
                Subtitle = "Save custom map setups for scouting any species or real-time conditions",
                Image = new Media { MediaUri = "vip_membership_personalized_map_modes" }
            },
            new MyMembershipItemViewModel
            {
                Id = NO_ADS_ID,
                Title = "No Ads",
                Subtitle = "Enjoy your RenvaRex feeds and features without any interruptions",
                Image = new Media { MediaUri = "vip_membership_no_ads" },
                HasAction = false,
            },
        ];
    }
    /// <summary>
    /// Builds one club item with no Id; its selection handler goes to the remotely configured group
    /// either way.
    /// </summary>
    private static List<MyMembershipItemViewModel> CreateMembersOnlyClub()
    {
        return
        [
            new MyMembershipItemViewModel
            {
                Title = "RenvaRex VIP Club",
                Subtitle = "Join the discussion with VIP members in our exclusive club",
                Image = new Media { MediaUri = "vip_membership_exclusive_club" }
            },
        ];
    }
}
