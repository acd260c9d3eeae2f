/*
 * _anglerProfile is the one state that every displayed property reads. Prepare seeds it from the
 * parameters, Initialize replaces it with the fetched profile, and the follow and block commands
 * change it in place, each followed by RaiseAllPropertiesChanged so the header, button text and
 * counts refresh together. The tabs are built only after the fetch succeeds and are rebuilt after
 * a block change, since visibility depends on self and on the profile. IAnglerProfileHelper
 * decides the button texts, the executed state and which tabs show. Follow changes made on other
 * screens arrive through a messenger subscription that ends when the view model finishes.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.Anglers.Utils;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Galleries;
using RenvaRex.Core.ViewModels.MyProfile;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.ViewModels.TackleGear;

namespace RenvaRex.Core.ViewModels.Anglers
{
    /// <summary>
    /// An angler's profile screen, opened on the angler given in the parameters, on the landing tab
    /// when one is named, and with catch filters for the catches tab. The header shows who the
    /// angler is and the follower counts; the main button edits the user's own profile, unblocks a
    /// blocked angler and otherwise follows or unfollows. Tabs list the angler's catches, fishing
    /// spots, fishing reports and waypoints as galleries, and the user's own gear; another angler's
    /// tabs beyond the first two show only when the profile shares them, and a blocked angler shows
    /// only the first.
    /// </summary>
    public class AnglerProfileViewModel : BasePagedViewModel, IMvxViewModel<AnglerProfileViewModel.Parameters>
    {
        private readonly IAnglersService _anglersService;
        private readonly IAnglerProfileHelper _anglerProfileHelper;
        private readonly IBlockHelper _blockHelper;
        private readonly MvxSubscriptionToken _followChangeToken;

        private Parameters _parameters;
        private AnglerDetailModel _anglerProfile;

        public AnglerProfileViewModel(
            ICoreServices coreServices,
            IMessageViewModelComponent messageViewModelComponent,
            IMvxHelper mvxHelper,
            IAnglersService anglersService,
            IAnglerProfileHelper anglerProfileHelper,
            IBlockHelper blockHelper)
            : base(coreServices, messageViewModelComponent, mvxHelper)
        {
            _anglersService = anglersService;
            _anglerProfileHelper = anglerProfileHelper;
            _blockHelper = blockHelper;

            MainActionCommand = new FAMvxAsyncCommand(MainActionAsync);
            ToggleBlockCommand = new FAMvxAsyncCommand(ToggleBlockAsync);
            ReportCommand = new FAMvxAsyncCommand(ReportAsync);
            ShowFollowersCommand = new FAMvxAsyncCommand(ShowFollowersAsync);
            ShowFollowingCommand = new FAMvxAsyncCommand(ShowFollowingAsync);

            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Angler Profile";

            // Kept in a field, since a messenger subscription ends once its token is collected.
            _followChangeToken = Messenger.SubscribeOnMainThread<EntityFollowChangeMessage>(OnFollowChanged);
        }

        public IReadonlyAnglerDetailModel AnglerProfile => _anglerProfile;

        /// <summary>
        /// A null id never counts as self, so a profile without an id is not taken for the user
        /// even when UserId is also null.
        /// </summary>
        public bool IsSelf => _anglerProfile?.Id != null && _anglerProfile.Id == Preferences.UserId;

        public bool IsBlocked => _anglerProfile?.IsBlocked == true;

        public bool IsFollowing => _anglerProfile?.IsFollowing == true;

        /// <summary>
        /// Falls back to the first and last name joined and trimmed, so a missing last name leaves
        /// no trailing space; the string converts to AttributedText.
        /// </summary>
        public AttributedText FullName => _anglerProfile?.FullName ?? $"{_anglerProfile?.FirstName} {_anglerProfile?.LastName}".Trim();

        /// <summary>
        /// An empty or missing user name gives null rather than a bare "@".
        /// </summary>
        public string UserName => string.IsNullOrEmpty(_anglerProfile?.UserName) ? null : "@" + _anglerProfile.UserName;

        public Media ProfileImage => _anglerProfile?.ProfileImage;

        public Media CoverImage => _anglerProfile?.CoverImage;

        public string Bio => _anglerProfile?.RichBio?.Text;

        /// <summary>
        /// A missing profile or count shows as zero before formatting.
        /// </summary>
        public string FollowersCount => (_anglerProfile?.FollowerCount ?? 0).ToKiloFormat();

        public string FollowingCount => (_anglerProfile?.FollowingCount ?? 0).ToKiloFormat();

        public string MainActionNotExecutedText => _anglerProfileHelper.GetMainActionNotExecutedText(IsSelf, IsBlocked);

        public string MainActionExecutedText => _anglerProfileHelper.GetMainActionExecutedText(IsSelf, IsBlocked);

        /// <summary>
        /// The helper decides from the self, block and follow state whether the button shows its
        /// executed text.
        /// </summary>
        public bool IsMainActionExecuted => _anglerProfileHelper.IsMainActionExecuted(IsSelf, IsBlocked, IsFollowing);

        public string MainActionText => IsMainActionExecuted ? MainActionExecutedText : MainActionNotExecutedText;

        /// <summary>
        /// Blocking and reporting are offered on other anglers' profiles only.
        /// </summary>
        public bool CanBlockOrReport => _anglerProfile != null && !IsSelf;

        public string ToggleBlockText => IsBlocked ? Strings.Unblock : Strings.BlockAngler;

        public IMvxAsyncCommand MainActionCommand { get; }
        public IMvxAsyncCommand ToggleBlockCommand { get; }
        public IMvxAsyncCommand ReportCommand { get; }
        public IMvxAsyncCommand ShowFollowersCommand { get; }
        public IMvxAsyncCommand ShowFollowingCommand { get; }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            _anglerProfile = parameter?.AnglerProfile;
            // ViewName is set from the passed-in profile so the title shows before the fetch.
            ViewName = FullName;
        }

        /// <summary>
        /// The profile is always loaded fresh; what came in the parameters shows until it arrives.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            try
            {
                // The id comes from the parameters, not from _anglerProfile. A null reply keeps
                // the profile passed in, and the tabs are built only when this succeeds, so a
                // failed load shows the inline error without tabs.
                var profile = await _anglersService.GetUserProfile(_parameters.AnglerProfile.Id, _cancellationTokenSource.Token);
                SetProfile(profile ?? _anglerProfile);
                CreatePages();
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                ShowInlineError(ex);
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            if (viewFinishing)
            {
                _followChangeToken?.Dispose();
            }
        }

        private void SetProfile(AnglerDetailModel profile)
        {
            _anglerProfile = profile;
            ViewName = FullName;
            RaiseAllPropertiesChanged();
        }

        private void CreatePages()
        {
            var allPages = new List<Page>
            {
                CreateGalleryPage(Strings.Catches, PageTypes.Catches, EntityType.Catch),
                CreateGalleryPage("Fishing Spots", PageTypes.FishingSpots, EntityType.Location),
                CreateGalleryPage("Fishing Reports", PageTypes.FishingReports, EntityType.Report),
                CreateGalleryPage("Waypoints", PageTypes.Waypoints, EntityType.Waypoint),
            };

            // Only the user's own gear can be browsed here.
            if (IsSelf)
            {
                // Gear is a plain TackleBoxViewModel page with no parameters, tagged with its
                // PageTypes name like the galleries.
                allPages.Add(new Page<TackleBoxViewModel>(Strings.Gear, PageTypes.Gear.ToString(), AliveToken));
            }

            // Which of these tabs remain is left to the helper, given the self flag and the
            // profile.
            var pages = _anglerProfileHelper.GetVisiblePages(IsSelf, _anglerProfile, allPages).ToList();

            // A landing tab that is not shown falls back to the first tab.
            var landing = _parameters?.LandingPage?.ToString();
            // Tabs are matched by tag, not by position, since the list order differs from
            // PageTypes. A landing page of Waypoints is index 3 when all tabs show; if that tab is
            // hidden, FindIndex gives -1, which Math.Max turns into 0. A null landing page matches
            // no tag and also gives 0.
            PageIndex = Math.Max(0, pages.FindIndex(p => p.Tag == landing));
            Pages = pages;
        }

        /// <summary>
        /// Every gallery is scoped to this angler's id and name, with the tab's entity type used
        /// for both the posts and the catch stats.
        /// </summary>
        private Page CreateGalleryPage(string title, PageTypes page, EntityType postType)
            => new Page<GalleryViewModel, GalleryViewModel.Parameters>(title, page.ToString(), AliveToken, new GalleryViewModel.Parameters
            {
                CatchStatsStrategyBundle = new CatchStatsEntityStrategyBundle
                {
                    DataEntityType = postType,
                    ParentEntityType = EntityType.User,
                    EntityId = _anglerProfile.Id,
                    EntityName = FullName
                },
                EntityType = postType,
                ViewNameForScreenTracking = $"Angler Profile - {title}"
            });

        /// <summary>
        /// Own profile: edit it. Blocked angler: unblock. Anyone else: follow or unfollow.
        /// </summary>
        private Task MainActionAsync()
            => ExecuteProtected(async () =>
            {
                if (_anglerProfile == null)
                    return;

                if (IsSelf)
                {
                    await NavigationService.Navigate<MyProfileHomeViewModel>();
                }
                else if (IsBlocked)
                {
                    // A blocked angler's main button does the same as the block menu item.
                    await ToggleBlockAsync();
                }
                else
                {
                    // The state before the toggle decides both the request and the new state,
                    // which is applied only when the helper returns true.
                    var wasFollowing = IsFollowing;
                    if (await FollowHelper.ToggleFollowAsync(_anglerProfile.Id, EntityType.User, wasFollowing))
                    {
                        ApplyFollowState(!wasFollowing);
                    }
                }
            });

        private Task ToggleBlockAsync()
            => ExecuteProtected(async () =>
            {
                if (_anglerProfile == null || IsSelf)
                    return;

                // The helper returns the resulting block state; an unchanged state ends here with
                // nothing updated.
                var isBlocked = await _blockHelper.TryToggleBlockAsync(_anglerProfile.Id, IsBlocked);
                if (isBlocked == IsBlocked)
                    return;

                // Block state is written straight into the loaded model, which every derived
                // property reads.
                _anglerProfile.IsBlocked = isBlocked;
                // Blocking also ends following.
                if (isBlocked)
                {
                    ApplyFollowState(false);
                }

                RaiseAllPropertiesChanged();
                // Tabs are rebuilt because the block state changes which ones show; the landing
                // tab is looked up again and falls back to the first.
                CreatePages();
            });

        /// <summary>
        /// The report carries the angler's id, which is null before a profile is set, and the user
        /// entity type.
        /// </summary>
        private Task ReportAsync()
            => NavigationService.Navigate<ReportIssueViewModel, ReportIssueViewModel.Parameters>(new ReportIssueViewModel.Parameters
            {
                Id = _anglerProfile?.Id,
                ReportEntityType = ReportIssueViewModel.ReportIssueEntityType.User
            });

        /// <summary>
        /// The followers and following screens receive the current in-memory profile, including
        /// follow changes made here.
        /// </summary>
        private Task ShowFollowersAsync()
            => NavigationService.Navigate<AnglerProfileFollowersViewModel, AnglerProfileFollowersViewModel.Parameters>(new AnglerProfileFollowersViewModel.Parameters
            {
                AnglerProfile = _anglerProfile
            });

        private Task ShowFollowingAsync()
            => NavigationService.Navigate<AnglerFollowingViewModel, AnglerFollowingViewModel.Parameters>(new AnglerFollowingViewModel.Parameters
            {
                AnglerProfile = _anglerProfile
            });

        /// <summary>
        /// A follow change made on another screen for this angler shows here too.
        /// </summary>
        private void OnFollowChanged(EntityFollowChangeMessage message)
        {
            // Messages for other anglers, or messages that arrive before any profile is set, are
            // ignored.
            if (_anglerProfile == null || message.Id != _anglerProfile.Id)
                return;

            ApplyFollowState(message.IsFollowing);
        }

        private void ApplyFollowState(bool isFollowing)
        {
            // Repeated reports of the same state change nothing, so this screen's own toggle and a
            // matching message cannot count a follower twice.
            if (_anglerProfile.IsFollowing == isFollowing)
                return;

            _anglerProfile.IsFollowing = isFollowing;
            // The follower count moves with the state and never drops below zero: 12 becomes 13 on
            // follow, and 0 stays 0 on unfollow.
            _anglerProfile.FollowerCount = Math.Max(0, _anglerProfile.FollowerCount + (isFollowing ? 1 : -1));
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Profile tabs; deep links name them by these member names.
        /// </summary>
        public enum PageTypes
        {
            /// <summary>
            /// Tabs are found by these names as tags, so the numeric values play no part in tab
            /// order.
            /// </summary>
            Catches,
            Waypoints,
            FishingSpots,
            FishingReports,
            Gear
        }

        public class Parameters
        {
            public AnglerDetailModel AnglerProfile { get; set; }

            /// <summary>
            /// Null opens the first visible tab.
            /// </summary>
            public PageTypes? LandingPage { get; set; }

            public CatchStatsFilter CatchFilters { get; set; }
        }
    }
}
