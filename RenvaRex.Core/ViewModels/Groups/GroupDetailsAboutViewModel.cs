/*
 * Shows the "About" details of one group and opens related screens from them. Prepare or a bundle
 * restore stores a group through the Group setter, which raises change notifications for every
 * derived display property; messenger updates for the same group id go through that setter too.
 * The commands read the stored group to open members, rules, owner, page, map, catch stats, post
 * creation and entities tapped in the description. ViewAppeared and ViewDisappeared keep a
 * visibility flag that gates a delayed first-time tooltip, and SaveStateToBundle and
 * OnSerializedDataRestored round-trip the data status and group as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Groups;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.CatchStats;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAPages;
using RenvaRex.Core.ViewModels.GeoLocation;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Post.Utils;
using static RenvaRex.Core.ViewModels.Post.Utils.PostCreationState;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups
{
    /// <summary>
    /// View model for a group's About tab, built from a Parameters object; nearly every public
    /// property reads _group directly, so Group must be set before the view binds to them.
    /// </summary>
    public class GroupDetailsAboutViewModel : BaseViewModel, IMvxViewModel<GroupDetailsAboutViewModel.Parameters>
    {
        /// <summary>
        /// The key combines the class name with the constant name, so it stays distinct from bundle
        /// keys that other view models build the same way.
        /// </summary>
        private const string DataStatusBundleKey = $"{nameof(GroupDetailsAboutViewModel)}{nameof(DataStatusBundleKey)}";
        private const string GroupBundleKey = $"{nameof(GroupDetailsAboutViewModel)}{nameof(GroupBundleKey)}";

        private readonly IPreferences _preferences;
        private readonly IUnitConversionFactory _unitConversionFactory;
        /// <summary>
        /// Created once in the constructor from the unit conversion factory and reused by
        /// LocationRadiusString.
        /// </summary>
        private readonly IDistanceConverter _distanceConverter;
        private readonly IDetailsNavigationService _detailsNavigationService;
        private readonly IPostCreationFlowService _postCreationFlow;
        private readonly IContextMenu _contextMenu;
        private readonly IGroupsService _groupsService;
        private readonly IGroupBusinessRulesService _groupBusinessRules;
        private readonly IGroupActionsHelper _actionsHelper;
        private readonly ITextFormatter _textFormatter;
        private readonly ICatchStatsStrategyFactory _strategyFactory;

        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// MvvmCross messenger subscriptions are weak by default, so these tokens must stay
        /// referenced for OnMembershipChanged and OnGroupChanged to keep receiving messages.
        /// </summary>
        private MvxSubscriptionToken _membershipChanged, _groupChanged;

        /// <summary>
        /// Set from Prepare or a restored bundle; ViewAppeared sends the appear event only while
        /// this equals FreshData.
        /// </summary>
        private DataStatus _dataStatus;

        protected IReadonlyGroup _group;
        /// <summary>
        /// Every assignment stores value.Clone() and then notifies all bindable properties derived
        /// from the group, so the view refreshes as a whole whenever the group is replaced.
        /// </summary>
        private IReadonlyGroup Group
        {
            get => _group;
            set
            {
                _group = value.Clone();

                RaisePropertyChanged(nameof(Role));
                RaisePropertyChanged(nameof(RichDescription));
                RaisePropertyChanged(nameof(Tags));
                RaisePropertyChanged(nameof(LocationName));
                RaisePropertyChanged(nameof(OwnerName));
                RaisePropertyChanged(nameof(OwnerPhoto));
                RaisePropertyChanged(nameof(PageName));
                RaisePropertyChanged(nameof(PageType));
                RaisePropertyChanged(nameof(PagePhoto));
                RaisePropertyChanged(nameof(HidePage));
                RaisePropertyChanged(nameof(HideGroupRegion));
                RaisePropertyChanged(nameof(Location));
                RaisePropertyChanged(nameof(LocationRadius));
                RaisePropertyChanged(nameof(LocationRadiusString));
                RaisePropertyChanged(nameof(ShowPendingRequestsFlag));
                RaisePropertyChanged(nameof(HideRules));
                RaisePropertyChanged(nameof(HideLocation));
                RaisePropertyChanged(nameof(ShowCatchStatsButton));
                RaisePropertyChanged(nameof(ShowPostCreationButton));
            }
        }

        public MembershipState Role => _group.Membership;

        /// <summary>
        /// A missing description falls back to an empty string, which is converted to RichText
        /// instead of returning null.
        /// </summary>
        public RichText RichDescription => _group.RichDescription ?? string.Empty;

        public List<string> Tags => _group.Tags;

        public Media OwnerPhoto => _group.Owner?.ProfileImage;

        /// <summary>
        /// Joins first and last name with a space and styles it by the owner's account level; a
        /// group with no owner yields empty text.
        /// </summary>
        public AttributedText OwnerName => _group.Owner == null ?
            AttributedText.Empty :
            AttributedText.FromLevels($"{_group.Owner.FirstName} {_group.Owner.LastName}", _group.Owner.AccountLevel);

        public string PageName => _group.Page?.Name;

        /// <summary>
        /// Only the first of the page's tags is shown, title-cased by the text formatter.
        /// </summary>
        public string PageType => _textFormatter.ToTitleCase(_group.Page?.Tags?.FirstOrDefault());

        public Media PagePhoto => _group.Page?.ProfilePhoto;

        /// <summary>
        /// The page is treated as absent when it or its Id is null; ShowPageCommand uses the
        /// inverse as its can-execute check.
        /// </summary>
        public bool HidePage => _group.Page?.Id == null;

        /// <summary>
        /// Returns "Worldwide" only when the group has no region; for a regional group it is null,
        /// so HideLocation becomes true while HideGroupRegion becomes false, and only one of the
        /// two sections shows.
        /// </summary>
        public string LocationName => _group.Region != null ? null : "Worldwide";

        public bool HideGroupRegion => _group.Region == null;
        /// <summary>
        /// Falls back to 0 for a group with no region, so the formatted radius string is always
        /// computed from a number.
        /// </summary>
        public float LocationRadius => _group.Region?.Radius ?? 0;
        /// <summary>
        /// Formats the radius in the distance unit from the user's preferences, read each time the
        /// property is evaluated.
        /// </summary>
        public string LocationRadiusString => _distanceConverter.GetString(_preferences.UserPreferences.DistanceUnit.Id, Convert.ToSingle(LocationRadius), 1);

        public Point Location => _group.Region?.ToPoint();

        public bool HideRules => string.IsNullOrWhiteSpace(_group.Rules);

        public bool HideLocation => string.IsNullOrWhiteSpace(LocationName);

        public bool ShowPostCreationButton => _groupBusinessRules.CanCreatePost(_group.Membership);

        /// <summary>
        /// Needs both the flag from Parameters and the business rule that the membership,
        /// visibility and feed privacy allow viewing posts; with no catch posts the button stays
        /// hidden whatever the role.
        /// </summary>
        public bool ShowCatchStatsButton => _hasAnyCatchPosts && _groupBusinessRules.ShowPosts(_group.Membership, _group.Visibility, _group.FeedPrivacy);

        /// <summary>
        /// For example, 3 pending requests and a membership that can approve requests give true; 0
        /// requests or a role without approval rights give false.
        /// </summary>
        public bool ShowPendingRequestsFlag => _group.PendingRequestsCount > 0 && _groupBusinessRules.CanApproveRequests(_group.Membership);

        /// <summary>
        /// Raised by ShowGenericPostTooltipIfNeeded so the view can show the tooltip for generic
        /// posts.
        /// </summary>
        public ITMvxInteraction ShowGenericPostTooltipInteraction { get; }

        public IMvxAsyncCommand ShowCatchStatsCommand { get; }
        public IMvxCommand ShowPostCreationOptionsCommand { get; }
        public IMvxCommand<FAEntity> EntitySelectedOnTextCommand { get; }

        public IMvxAsyncCommand ShowMembersCommand { get; }
        public IMvxAsyncCommand ShowRulesCommand { get; }
        public IMvxAsyncCommand ShowOwnerCommand { get; }
        public IMvxAsyncCommand ShowPageCommand { get; }
        public IMvxAsyncCommand ShowMapCommand { get; }

        /// <summary>
        /// Copied from Parameters in Prepare; it is not saved to the bundle.
        /// </summary>
        private bool _hasAnyCatchPosts = false;
        private bool _viewAppearedExecuted;
        private bool _isVisible;

        public GroupDetailsAboutViewModel(
            ICoreServices coreServices,
            IGroupsService groupsService,
            ITextFormatter textFormatter,
            IGroupBusinessRulesService groupBusinessRules,
            IGroupActionsHelper actionsHelper,
            IPreferences preferences,
            IUnitConversionFactory unitConversionFactory,
            IContextMenu contextMenu,
            IPostCreationFlowService postCreationFlow,
            ICatchStatsStrategyFactory strategyFactory,
            IDetailsNavigationService detailsNavigationService,
            IMvxHelper mvxHelper)
            : base(coreServices)
        {
            ViewName = Strings.Groups_AboutTitle;
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Group Detail - About";
            _detailsNavigationService = detailsNavigationService;
            _preferences = preferences;
            _contextMenu = contextMenu;
            _postCreationFlow = postCreationFlow;
            _strategyFactory = strategyFactory;
            _unitConversionFactory = unitConversionFactory;
            _distanceConverter = _unitConversionFactory.CreateDistanceConverter();
            _groupsService = groupsService;
            _groupBusinessRules = groupBusinessRules;
            _actionsHelper = actionsHelper;
            _textFormatter = textFormatter;

            ShowMembersCommand = new MvxAsyncCommand(ShowMembersAsync);
            ShowRulesCommand = new MvxAsyncCommand(ShowRulesAsync);
            ShowOwnerCommand = new MvxAsyncCommand(ShowOwnerAsync);
            // The can-execute check disables the page command when the group has no page with an
            // Id.
            ShowPageCommand = new MvxAsyncCommand(ShowPageAsync, () => !HidePage);
            ShowMapCommand = new MvxAsyncCommand(ShowMapAsync);
            ShowCatchStatsCommand = new MvxAsyncCommand(ShowCatchStatsAsync);
            ShowPostCreationOptionsCommand = new FAMvxCommand(ShowPostCreationOptions, execute: false);
            EntitySelectedOnTextCommand = new FAMvxAsyncCommand<FAEntity>(EntitySelectedOnText, execute: false);

            // Both handlers run on the main thread and filter by group id before replacing Group.
            _membershipChanged = Messenger.SubscribeOnMainThread<GroupMembershipChangedMessage>(OnMembershipChanged);
            _groupChanged = Messenger.SubscribeOnMainThread<GroupMessage>(OnGroupChanged);

            // Lists the two keys that SaveStateToBundle writes and OnSerializedDataRestored reads
            // back.
            BundleKeys = new List<string> { DataStatusBundleKey, GroupBundleKey };

            ShowGenericPostTooltipInteraction = mvxHelper.CreateInteraction();
        }

        public override void ViewAppeared()
        {
            ExecuteProtected(() =>
            {
                _isVisible = true;

                // The appear event is sent at most once per instance, and only for fresh data, so
                // later appearances and non-fresh data are not tracked.
                if (!_viewAppearedExecuted && _dataStatus == DataStatus.FreshData)
                {
                    var attributes = new Dictionary<string, object>()
                    {
                        { "view", EntityType.Group.Singularize() },
                        { "entity_id", Group.Id },
                    };

                    MarketingTracker.TrackEvent("fishing_intel_appear", attributes);

                    _viewAppearedExecuted = true;
                }

                // Checked on every appearance, after _isVisible is set, because the tooltip's
                // delayed task reads that flag.
                ShowGenericPostTooltipIfNeeded();

                base.ViewAppeared();
            });
        }

        public override void ViewDisappeared()
        {
            ExecuteProtected(() =>
            {
                // Clearing the flag makes a pending tooltip task started in ViewAppeared drop its
                // Raise if the view leaves within the delay.
                _isVisible = false;

                base.ViewDisappeared();
            });
        }

        private void OnGroupChanged(GroupMessage message)
        {
            // Messages about other groups are ignored; a matching message replaces the whole group
            // and re-raises all notifications.
            if (message.Group.Id != _group.Id)
                return;

            Group = message.Group;
        }

        private void OnMembershipChanged(GroupMembershipChangedMessage message)
        {
            // Only messages without a Member and for this group's id replace the group; messages
            // that carry a Member are ignored here.
            if (message.Member != null || message.Group.Id != _group.Id)
                return;

            Group = message.Group;
        }

        public void Prepare(Parameters parameter)
        {
            // Linking means cancelling the caller's token also cancels this source.
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(parameter.CancellationToken);
            _dataStatus = parameter.DataStatus;
            // Set before Group because the Group setter notifies ShowCatchStatsButton, which reads
            // this flag.
            _hasAnyCatchPosts = parameter.HasAnyCatchPosts;
            Group = parameter.Group;
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // Both values are stored as JSON strings under the class-specific keys.
            bundle.Data[DataStatusBundleKey] = CoreServices.JsonService.SerializeObject(_dataStatus);
            bundle.Data[GroupBundleKey] = CoreServices.JsonService.SerializeObject(Group);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == DataStatusBundleKey)
            {
                _dataStatus = CoreServices.JsonService.DeserializeObject<DataStatus>(serializedParameter);
            }
            else if (bundleKey == GroupBundleKey)
            {
                // Restoring goes through the Group setter, so the view is notified just as it is
                // after Prepare.
                Group = CoreServices.JsonService.DeserializeObject<IReadonlyGroup>(serializedParameter);
            }
        }

        private Task ShowCatchStatsAsync()
        {
            return ExecuteProtected(async () =>
            {
                // The bundle asks the presenter to show the catch intel screen as a bottom sheet.
                var bundle = new MvxBundle(new Dictionary<string, string>
                {
                    {PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString()}
                });

                // The strategy bundle scopes the catch stats to this group by entity type, id and
                // name.
                await NavigationService.Navigate<CatchIntelViewModel, CatchIntelViewModel.Parameters>(new CatchIntelViewModel.Parameters
                {
                    CatchStatsStrategyBundle = new CatchStatsEntityStrategyBundle
                    {
                        ParentEntityType = EntityType.Group,
                        EntityId = _group.Id,
                        EntityName = _group.Name
                    }
                }, bundle);

                var attributes = new Dictionary<string, object>()
                {
                    { "view", EntityType.Group.Singularize() },
                    { "entity_id", Group.Id },
                };

                // The tap event is sent only after the navigation call has finished awaiting.
                MarketingTracker.TrackEvent("fishing_intel_tap", attributes);
            });
        }

        /// <summary>
        /// Opens the details of an entity tapped in the rich description, tagged with the
        /// description as the navigation source.
        /// </summary>
        private Task EntitySelectedOnText(FAEntity enity)
        {
            return ExecuteProtected(async () =>
            {
                var preferences = new DetailsPreferences
                {
                    Source = NavigationSources.GROUP_DETAILS_DESCRIPTION
                };

                await _detailsNavigationService.ShowDetailsAsync(enity, preferences);
            });
        }

        /// <summary>
        /// Builds one menu item for each post type the group allows, always in the order catch,
        /// fishing spot, report and generic post; for example, a group allowing only catches and
        /// generic posts gets two items.
        /// </summary>
        private void ShowPostCreationOptions()
        {
            ExecuteProtected(() =>
            {
                // Without a group there is nothing to check the allowed post types against, so no
                // menu is shown.
                if (_group == null)
                    return;

                var menuItems = new List<RenvaRex.Core.Utilities.Menu.MenuItem>();

                if (_group.AllowedPostTypes.IsAllowed(AllowedPostTypes.Catch))
                {
                    menuItems.Add(new RenvaRex.Core.Utilities.Menu.MenuItem
                    {
                        Title = Strings.LogACatch,
                        Action = async () =>
                        {
                            await CreatePost(AddPostTypes.Catch);
                        }
                    });
                }

                // The Location flag maps to the fishing spot post type.
                if (_group.AllowedPostTypes.IsAllowed(AllowedPostTypes.Location))
                {
                    menuItems.Add(new RenvaRex.Core.Utilities.Menu.MenuItem
                    {
                        Title = Strings.MarkAFishingSpot,
                        Action = async () =>
                        {
                            await CreatePost(AddPostTypes.FishingSpot);
                        }
                    });
                }

                if (_group.AllowedPostTypes.IsAllowed(AllowedPostTypes.Report))
                {
                    menuItems.Add(new RenvaRex.Core.Utilities.Menu.MenuItem
                    {
                        Title = Strings.LogAFishingReport,
                        Action = async () =>
                        {
                            await CreatePost(AddPostTypes.Report);
                        }
                    });
                }

                if (_group.AllowedPostTypes.IsAllowed(AllowedPostTypes.GenericPost))
                {
                    menuItems.Add(new RenvaRex.Core.Utilities.Menu.MenuItem
                    {
                        Title = Strings.AddAPost,
                        Action = async () =>
                        {
                            await CreatePost(AddPostTypes.Generic);
                        }
                    });
                }

                // The menu is shown even when no post type is allowed, in which case its item list
                // is empty.
                _contextMenu.Show(new RenvaRex.Core.Utilities.Menu.MenuArgs
                {
                    Title = string.Empty,
                    Items = menuItems
                });
            });
        }

        /// <summary>
        /// Starts the post creation flow for the chosen type, with this group passed as the target
        /// community and the plus button as the source; it is virtual so a subclass can change how
        /// posts are started.
        /// </summary>
        protected virtual async Task CreatePost(AddPostTypes postType)
        {
            await _postCreationFlow.StartNewPost(
                postType,
                new PostCreationConfig
                {
                    Community = Group.ToCommunity(),
                    Source = NavigationSources.GROUP_DETAILS_PLUS_BUTTON
                }
            );
        }

        private async Task ShowMembersAsync()
        {
            // The same flag that shows the pending-requests badge picks the landing tab, so a user
            // who sees the badge lands on requests.
            var parameters = new GroupPeopleViewModel.Parameters
            {
                Group = Group,
                LandingPage = ShowPendingRequestsFlag ?
                    GroupPeopleViewModel.PageTypes.Requests :
                    GroupPeopleViewModel.PageTypes.Members
            };

            await NavigationService.Navigate<GroupPeopleViewModel, GroupPeopleViewModel.Parameters>(parameters);
        }

        public async Task ShowRulesAsync()
        {
            // The rules screen receives a clone of the group in read-only mode.
            await NavigationService.Navigate<GroupRulesViewModel, GroupRulesViewModel.Parameters>(new GroupRulesViewModel.Parameters
            {
                Group = _group.Clone(),
                IsEditing = false
            });
        }

        public async Task ShowOwnerAsync()
        {
            // Builds a profile model from the owner data already loaded, so the profile screen can
            // show name, photo and level; this method expects _group.Owner to be set.
            var anglerProfile = new AnglerDetailModel
            {
                Id = _group.Owner.Id,
                ProfileImage = _group.Owner.ProfileImage,
                AccountLevel = _group.Owner.AccountLevel,
                FullName = AttributedText.FromLevels(_group.Owner.FullName, _group.Owner.AccountLevel)
            };

            var parameters = new AnglerProfileViewModel.Parameters
            {
                AnglerProfile = anglerProfile
            };

            await NavigationService.Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(parameters);
        }

        public async Task ShowPageAsync()
        {
            // Passes the group's page object as loaded; ShowPageCommand only allows this when
            // HidePage is false.
            var parameters = new FAPageDetailsViewModel.Parameters
            {
                FAPage = _group.Page
            };

            await NavigationService.Navigate<FAPageDetailsViewModel, FAPageDetailsViewModel.Parameters>(parameters);
        }

        private async Task ShowMapAsync()
        {
            try
            {
                // A group without a region is shown as worldwide and has no point to open on the
                // map.
                if (_group.Region == null)
                    return;

                // Opens the location picker in view-only mode, centered on the region's
                // coordinates with the embedded map's default type and zoom.
                await NavigationService.Navigate<ExactLocationPickerViewModel, ExactLocationPickerViewModel.Parameters>(new ExactLocationPickerViewModel.Parameters
                {
                    Coordinates = new Coordinate
                    {
                        Latitude = _group.Region.Latitude,
                        Longitude = _group.Region.Longitude
                    },
                    Title = _group.Name,
                    MapType = EmbeddedMapViewModelComponent.DefaulEmbbededMapType,
                    ZoomLevel = EmbeddedMapViewModelComponent.DefaultEmbbededMapZoomLevel,
                    IsEditing = false
                });
            }
            catch (Exception ex)
            {
                // Navigation failures are logged and not rethrown, so the command finishes
                // normally.
                Log.Exception(ex);
            }
        }

        private void ShowGenericPostTooltipIfNeeded()
        {
            // All three must hold: the user may create posts, it is the first time in this screen
            // per preferences, and generic posts are allowed.
            if (ShowPostCreationButton &&
                Preferences.IsFirstTimeInMyGroupAbout &&
                _group.AllowedPostTypes.IsAllowed(AllowedPostTypes.GenericPost))
            {
                // The tooltip is raised from a background task after a 500 ms delay, and only if
                // the view is still visible at that point.
                Task.Run(async () =>
                {
                    await Task.Delay(500);
                    if (!_isVisible)
                        return;

                    ShowGenericPostTooltipInteraction.Raise();
                });
            }
        }

        /// <summary>
        /// Input for Prepare: the caller's cancellation token, the group to show, the data status
        /// that gates the appear event, and whether the group has any catch posts.
        /// </summary>
        public class Parameters
        {
            public CancellationToken CancellationToken { get; set; }
            public IReadonlyGroup Group { get; set; }
            public DataStatus DataStatus { get; set; }
            public bool HasAnyCatchPosts { get; set; }
        }
    }
}
