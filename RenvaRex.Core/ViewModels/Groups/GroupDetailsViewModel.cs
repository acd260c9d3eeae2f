/*
 * Shows one group: Initialize fetches it fresh by the id from the parameters and then builds the
 * tabs. The About tab is always there, and four gallery tabs are added only when the business
 * rules allow posts for the membership, visibility and feed privacy. Setting Group raises every
 * header property computed from it, and the GroupMessage and GroupMembershipChangedMessage
 * subscriptions set Group again when the same group changes elsewhere. A deleted group closes the
 * screen. The parameters are saved to the bundle and restored from it, so a restored screen can
 * fetch the group again.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.CatchStats;
using RenvaRex.Core.Utilities.Groups;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Galleries;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups
{
    /// <summary>
    /// A group's screen: its header, the main membership action (join, request, leave...) and
    /// tabs for the about page and, when the membership may see posts, the post galleries.
    /// </summary>
    public class GroupDetailsViewModel : BaseViewModel, IMvxViewModel<GroupDetailsViewModel.Parameters>, IPageViewModel
    {
        /// <summary>
        /// Key under which the parameters are stored as JSON when state is saved.
        /// </summary>
        private const string BundleKey = nameof(GroupDetailsViewModel) + "BundleKey";

        private readonly IGroupsService _groupsService;
        private readonly IGroupBusinessRulesService _groupBusinessRules;
        private readonly IGroupActionsHelper _groupActionsHelper;
        private readonly ICatchStatsService _catchStatsService;
        /// <summary>
        /// Subscription tokens are kept so ViewDestroy can unsubscribe. The subscriptions may need
        /// them kept to stay alive.
        /// </summary>
        private readonly MvxSubscriptionToken _groupChanged;
        private readonly MvxSubscriptionToken _membershipChanged;

        private Parameters _parameters;
        private IReadonlyGroup _group;
        private IReadOnlyList<Page> _pages;
        private int _pageIndex;

        /// <summary>
        /// Tells the base class which bundle entries to hand to OnSerializedDataRestored.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };

        public IReadOnlyList<Page> Pages
        {
            get => _pages;
            private set => SetProperty(ref _pages, value);
        }

        public int PageIndex
        {
            get => _pageIndex;
            set => SetProperty(ref _pageIndex, value);
        }

        public IReadonlyGroup Group
        {
            get => _group;
            private set
            {
                // Every property computed from the group is raised here, so a new header property
                // based on _group must be added to this list.
                _group = value;
                ViewName = value?.Name;
                RaisePropertyChanged(nameof(GroupName));
                RaisePropertyChanged(nameof(Photo));
                RaisePropertyChanged(nameof(MembersCount));
                RaisePropertyChanged(nameof(Membership));
                RaisePropertyChanged(nameof(MainActionTitle));
                RaisePropertyChanged(nameof(HideMainAction));
                RaisePropertyChanged(nameof(ShowInvite));
                RaisePropertyChanged(nameof(ShowShare));
                RaisePropertyChanged(nameof(CanLeave));
            }
        }

        public string GroupName => _group?.Name;
        public Media Photo => _group?.Photo;
        /// <summary>
        /// Null while no group is loaded, so the view shows no count rather than zero.
        /// </summary>
        public string MembersCount => _group == null ? null : _group.MembersCount.ToString();
        /// <summary>
        /// NonMember stands in before the group loads, for example before Initialize's fetch has
        /// returned.
        /// </summary>
        public MembershipState Membership => _group?.Membership ?? MembershipState.NonMember;
        public string MainActionTitle => _group == null ? null : _groupBusinessRules.GetMainActionTitle(_group.Membership, _group.Visibility, _group.JoinPolicy);
        public bool HideMainAction => _group == null || _groupBusinessRules.HideMainAction(_group.Membership, _group.Visibility, _group.JoinPolicy);
        public bool ShowInvite => _group != null && _groupBusinessRules.ShowInvite(_group.Membership, _group.Visibility);
        public bool ShowShare => _group != null && _groupBusinessRules.ShowShare(_group.Membership, _group.Visibility);
        public bool CanLeave => _group != null && _groupBusinessRules.CanLeave(_group.Membership);

        public IMvxAsyncCommand MainActionCommand { get; }
        public IMvxAsyncCommand InviteCommand { get; }
        public IMvxAsyncCommand ShareCommand { get; }
        public IMvxAsyncCommand ReportCommand { get; }
        public IMvxAsyncCommand LeaveCommand { get; }
        public IMvxAsyncCommand ShowMembersCommand { get; }

        public GroupDetailsViewModel(
            ICoreServices coreServices,
            IGroupsService groupsService,
            IGroupBusinessRulesService groupBusinessRules,
            IGroupActionsHelper groupActionsHelper,
            ICatchStatsService catchStatsService)
            : base(coreServices)
        {
            _groupsService = groupsService;
            _groupBusinessRules = groupBusinessRules;
            _groupActionsHelper = groupActionsHelper;
            _catchStatsService = catchStatsService;

            MainActionCommand = new FAMvxAsyncCommand(() => ExecuteProtected(() => _groupActionsHelper.ExecuteMainActionToChangeMembershipAsync(_group, AliveToken)));
            InviteCommand = new FAMvxAsyncCommand(() => ExecuteProtected(() => _groupActionsHelper.InviteGroupAsync(_group)));
            ShareCommand = new FAMvxAsyncCommand(() => ExecuteProtected(() => _groupActionsHelper.ShareGroupAsync(_group.Id, _group.Name)));
            ReportCommand = new FAMvxAsyncCommand(() => ExecuteProtected(() => _groupActionsHelper.ReportGroupAsync(_group.Id)));
            LeaveCommand = new FAMvxAsyncCommand(() => ExecuteProtected(() => _groupActionsHelper.LeaveGroupAsync(_group, AliveToken)));
            ShowMembersCommand = new FAMvxAsyncCommand(ShowMembersAsync);

            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Group Detail";

            // Handlers run on the main thread because they set Group, which raises bound
            // properties.
            _groupChanged = Messenger.SubscribeOnMainThread<GroupMessage>(OnGroupChanged);
            _membershipChanged = Messenger.SubscribeOnMainThread<GroupMembershipChangedMessage>(OnMembershipChanged);
        }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            // Shows the passed-in name as the title until the fetched group replaces it.
            ViewName = parameter?.Group?.Name;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            await ExecuteProtected(async () =>
            {
                // Only the id of the passed-in group is used, and the header is then built from
                // the fetched copy.
                var group = await _groupsService.GetGroupAsync(_parameters.Group.Id, AliveToken);
                Group = group;
                // The catch check needs _group, so Group must be set before it runs.
                CreatePages(await HasAnyCatchPostsAsync());
            });
        }

        /// <summary>
        /// Whether the group's catch stats count any fish, so its about page offers the catch intel;
        /// stats the server does not give count none.
        /// </summary>
        private async Task<bool> HasAnyCatchPostsAsync()
        {
            try
            {
                // Asks for the group's catch overview by species with an empty filter.
                var overview = await _catchStatsService.GetOverview(EntityType.Group, _group.Id, CatchStatsDimension.Species, new CatchStatsFilter(), AliveToken);
                // A null overview counts as having no catches; only an overview with IsEmpty equal
                // to false gives true.
                return overview?.IsEmpty == false;
            }
            catch (ApiServiceException)
            {
                // Only API errors are turned into false; any other exception reaches the
                // ExecuteProtected in Initialize.
                return false;
            }
        }

        /// <summary>
        /// The post galleries are offered only when the membership may see the group's posts.
        /// </summary>
        private void CreatePages(bool hasAnyCatchPosts)
        {
            var pages = new List<Page>
            {
                new Page<GroupDetailsAboutViewModel, GroupDetailsAboutViewModel.Parameters>(
                    "About",
                    TabTypes.About.ToString(),
                    AliveToken,
                    new GroupDetailsAboutViewModel.Parameters
                    {
                        CancellationToken = AliveToken,
                        Group = _group,
                        DataStatus = DataStatus.FreshData,
                        HasAnyCatchPosts = hasAnyCatchPosts,
                    })
            };

            // Visitors whose membership does not allow posts see only the About tab.
            if (_groupBusinessRules.ShowPosts(_group.Membership, _group.Visibility, _group.FeedPrivacy))
            {
                pages.Add(CreateGalleryPage("Catches", TabTypes.Catches, EntityType.Catch));
                pages.Add(CreateGalleryPage("Fishing Spots", TabTypes.FishingSpots, EntityType.Location));
                pages.Add(CreateGalleryPage("Fishing Reports", TabTypes.FishingReports, EntityType.Report));
                pages.Add(CreateGalleryPage("Posts", TabTypes.Photos, EntityType.PhotoPost));
            }

            // A landing tab that is not shown falls back to the first tab.
            var tag = _parameters.InitialTabIndex.ToString();
            PageIndex = Math.Max(0, pages.FindIndex(p => p.Tag == tag));
            // PageIndex is set before Pages so the index is already valid when the tabs are bound.
            Pages = pages;
        }

        /// <summary>
        /// The tab's tag is the TabTypes name, and the gallery shows only posts of postType within
        /// this group.
        /// </summary>
        private Page CreateGalleryPage(string title, TabTypes tab, EntityType postType)
            => new Page<GalleryViewModel, GalleryViewModel.Parameters>(title, tab.ToString(), AliveToken, new GalleryViewModel.Parameters
            {
                CatchStatsStrategyBundle = new CatchStatsEntityStrategyBundle
                {
                    DataEntityType = postType,
                    ParentEntityType = EntityType.Group,
                    EntityId = _group.Id,
                    EntityName = _group.Name,
                },
                EntityType = postType,
                ViewNameForScreenTracking = $"Group Detail - {title}",
            });

        private Task ShowMembersAsync()
            => ExecuteProtected(async () =>
            {
                await NavigationService.Navigate<GroupPeopleViewModel, GroupPeopleViewModel.Parameters>(new GroupPeopleViewModel.Parameters
                {
                    GroupId = _group.Id,
                    Group = _group,
                    LandingPage = GroupPeopleViewModel.PageTypes.Members
                });
            });

        private void OnGroupChanged(GroupMessage message)
        {
            // Messages about other groups, or arriving before the group has loaded, are ignored.
            if (_group == null || message.Group?.Id != _group.Id)
            {
                return;
            }

            if (message.Action == GroupMessageAction.Deleted)
            {
                // The returned task is not awaited; the handler is synchronous.
                NavigationService.Close(this);
                return;
            }

            // Only the header properties refresh; the tabs built in Initialize stay as they are.
            Group = message.Group;
        }

        private void OnMembershipChanged(GroupMembershipChangedMessage message)
        {
            // Messages that carry a Member are skipped; only those without one replace the group.
            if (_group == null || message.Member != null || message.Group?.Id != _group.Id)
            {
                return;
            }

            Group = message.Group;
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Saves the parameters as they were given, not the fetched group, so a restore fetches
            // the group again.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // Subscriptions stay in place when the view is destroyed but not finishing, so a
            // recreated view still gets updates.
            if (viewFinishing)
            {
                Messenger.Unsubscribe<GroupMessage>(_groupChanged);
                Messenger.Unsubscribe<GroupMembershipChangedMessage>(_membershipChanged);
            }
        }

        /// <summary>
        /// Tabs of the group screen; deep links name them by these member names.
        /// </summary>
        public enum TabTypes
        {
            /// <summary>
            /// The default value, so parameters without InitialTabIndex land on About.
            /// </summary>
            About,
            Catches,
            FishingSpots,
            FishingReports,
            /// <summary>
            /// Shown under the title "Posts".
            /// </summary>
            Photos
        }

        public class Parameters
        {
            public IReadonlyGroup Group { get; set; }
            public TabTypes InitialTabIndex { get; set; }
            public CatchStatsFilter CatchFilters { get; set; }
        }
    }
}
