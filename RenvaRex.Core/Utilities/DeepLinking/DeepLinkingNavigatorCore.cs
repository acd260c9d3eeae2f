/*
 * Turns a deep link, given as a URL or as a parameter dictionary, into a sequence of view-model
 * navigations. A hint factory parses the input into a chain of DeepLinkingHint objects linked
 * through NextView; a parse failure is logged and leaves the chain empty. The private Navigate
 * first makes Home (logged in) or the entry screen (logged out) the root unless skipHome is set,
 * then walks the chain and sends each hint to a NavigateTo helper. Most helpers build view-model
 * parameters from the hint's Entity and ViewParameters and pass them to two abstract Navigate
 * overloads that a platform subclass implements; the rest call services such as sharing, rating or
 * post creation. ShouldHandle returns false for some links while verification view models were the
 * last shown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Contracts.Entries;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Comments;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.SignUp;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Announcements;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Messages.Post;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.ViewModels.AccountVerification;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.BodyofWater;
using RenvaRex.Core.ViewModels.CatchStats;
using RenvaRex.Core.ViewModels.Comments;
using RenvaRex.Core.ViewModels.Entry;
using RenvaRex.Core.ViewModels.FAPages;
using RenvaRex.Core.ViewModels.FishSpecies;
using RenvaRex.Core.ViewModels.FishingRegion;
using RenvaRex.Core.ViewModels.Forecast;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Core.ViewModels.Help;
using RenvaRex.Core.ViewModels.Home;
using RenvaRex.Core.ViewModels.Home.Activity;
using RenvaRex.Core.ViewModels.Home.Discovery;
using RenvaRex.Core.ViewModels.Home.Feed;
using RenvaRex.Core.ViewModels.Home.More;
using RenvaRex.Core.ViewModels.InAppBrowser;
using RenvaRex.Core.ViewModels.Login;
using RenvaRex.Core.ViewModels.Maps;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.MyProfile;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json.Linq;

namespace RenvaRex.Core.Utilities.DeepLinking
{
    /// <summary>
    /// Subclasses supply only the two abstract Navigate overloads that present a view model; every
    /// routing decision, login check and parameter mapping is made in this class.
    /// </summary>
    public abstract class DeepLinkingNavigatorCore : IDeepLinkingNavigator
    {
        /// <summary>
        /// Services used by individual helpers; each is touched only by the branch that needs it,
        /// so most links use just a few of them.
        /// </summary>
        private readonly IDeepLinkingHintFactory _deepLinkingHintFactory;
        private readonly ILog _log;
        private readonly ICurrentViewModelPresenter _currViewModel;
        private readonly IPreferences _preferences;
        private readonly ISharingMenu _sharingMenu;
        private readonly IShareMessageFactory _shareMessageFactory;
        private readonly IMarketingTracker _marketingTracker;
        private readonly IRateUs _rateUs;
        private readonly IBannerFeedbackService _bannerFeedbackService;
        private readonly IPostCreationFlowService _postCreationFlowService;
        private readonly IUnverifiedUserService _unverifiedUserService;
        private readonly IGlobalAnnouncementsManager _globalAnnouncementsManager;
        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// Stores each dependency as given, with no null checks; only _currViewModel is later read
        /// through the null-conditional operator.
        /// </summary>
        public DeepLinkingNavigatorCore(
            IDeepLinkingHintFactory deepLinkingHintFactory,
            ILog log,
            ICurrentViewModelPresenter currViewModel,
            IPreferences preferences,
            ISharingMenu sharingMenu,
            IShareMessageFactory shareMessageFactory,
            IMarketingTracker marketingTracker,
            IRateUs rateUs,
            IBannerFeedbackService bannerFeedbackService,
            IPostCreationFlowService postCreationFlowService,
            IUnverifiedUserService unverifiedUserService,
            IGlobalAnnouncementsManager globalAnnouncementsManager,
            IMvxMessenger messenger)
        {
            _deepLinkingHintFactory = deepLinkingHintFactory;
            _log = log;
            _currViewModel = currViewModel;
            _preferences = preferences;
            _sharingMenu = sharingMenu;
            _shareMessageFactory = shareMessageFactory;
            _marketingTracker = marketingTracker;
            _rateUs = rateUs;
            _bannerFeedbackService = bannerFeedbackService;
            _postCreationFlowService = postCreationFlowService;
            _unverifiedUserService = unverifiedUserService;
            _globalAnnouncementsManager = globalAnnouncementsManager;
            _messenger = messenger;
        }

        public bool ShouldHandle(string url)
        {
            // With no presenter, or no view model shown yet, every link is accepted.
            if (_currViewModel?.LastInvokedViewModel == null)
            {
                return true;
            }

            // Because && binds tighter than ||, this is false in two cases: the url parses with
            // host "success" while VerifyAccountViewModel was last shown, or
            // VerifyAccountCodeViewModel was last shown, whatever the url is, even null.
            if (!string.IsNullOrWhiteSpace(url) && Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out Uri uri) && (uri.Host == "success") && _currViewModel?.LastInvokedViewModel == typeof(VerifyAccountViewModel) || _currViewModel?.LastInvokedViewModel == typeof(VerifyAccountCodeViewModel))
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// The dictionary overload calls the factory without awaiting and returns an already
        /// completed task, so navigation has been issued by the time the caller gets the task.
        /// </summary>
        public Task Navigate(IDictionary<string, string> parameters, bool skipHome = false)
        {
            DeepLinkingHint hint = null;

            try
            {
                // If the factory throws, the exception is only logged and hint stays null.
                hint = _deepLinkingHintFactory.Create(parameters);
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }

            // A null hint still triggers the root navigation below (unless skipHome), so a
            // malformed link lands the user on Home or the entry screen.
            Navigate(hint, skipHome);

            return Task.FromResult(0);
        }

        /// <summary>
        /// Same flow as the dictionary overload, except that parsing the URL is awaited before
        /// navigation starts.
        /// </summary>
        public async Task Navigate(string url, bool skipHome = false)
        {
            DeepLinkingHint hint = null;
            try
            {
                // Any exception from the awaited factory task is caught here and logged, leaving
                // hint null.
                hint = await _deepLinkingHintFactory.Create(url);
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }

            // Runs after the await, so root and deep navigation happen on whatever context the
            // await resumes on.
            Navigate(hint, skipHome);
        }

        private void Navigate(DeepLinkingHint hint, bool skipHome = false)
        {
            // Login is judged only by a non-empty stored access token; the token is not checked
            // for validity here.
            var loggedIn = !String.IsNullOrEmpty(_preferences.AccessToken);

            // Top navigation.
            // No matter the deep linking navigation path is,
            // Home needs to be the root page.
            // Therefore, NavigateToHome() must be called first before any deep link navigation sequence.
            if (!skipHome)
            {
                // Root navigation is issued before the deep links so each deep view is pushed on
                // top of Home or the entry screen.
                if (loggedIn)
                {
                    NavigateToHome();
                }
                else
                {
                    NavigateToEntryView();
                }
            }

            // Deep navigation.
            for (var deepLink = hint; deepLink != null; deepLink = deepLink.NextView)
            {
                // Hints are handled in chain order, each one pushed after the previous, and every
                // hint gets exactly one branch; a view that needs login while logged out falls
                // through to the final else and is logged as an error rather than silently
                // ignored.
                if (deepLink?.View == DeepLinkingView.PostDetail && loggedIn)
                {
                    NavigateToPostDetail(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.UserProfile && loggedIn)
                {
                    NavigateToUserProfile(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.EmailVerification && loggedIn)
                {
                    NavigateToEmailVerification();
                }
                else if (deepLink?.View == DeepLinkingView.GroupDetails && loggedIn)
                {
                    NavigateToGroupDetails(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.GroupRequests && loggedIn)
                {
                    NavigateToGroupRequests(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.FAPageDetails && loggedIn)
                {
                    NavigateToFAPageDetails(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.PostComments && loggedIn)
                {
                    NavigateToPostComments(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.GroupsDiscover && loggedIn)
                {
                    NavigateToGroupsDiscover();
                }
                else if (deepLink?.View == DeepLinkingView.PagesDiscover && loggedIn)
                {
                    NavigateToPagesDiscover();
                }
                else if (deepLink?.View == DeepLinkingView.FindAnglers && loggedIn)
                {
                    NavigateToFindAnglers();
                }
                else if (deepLink?.View == DeepLinkingView.Forecast && loggedIn)
                {
                    NavigateToForecast();
                }
                else if (deepLink?.View == DeepLinkingView.Map && loggedIn)
                {
                    NavigateToMap();
                }
                else if (deepLink?.View == DeepLinkingView.InviteToApp && loggedIn)
                {
                    NavigateToInviteToApp();
                }
                else if (deepLink?.View == DeepLinkingView.Feedback && loggedIn)
                {
                    NavigateToFeedback();
                }
                else if (deepLink?.View == DeepLinkingView.FeedbackBanner && loggedIn)
                {
                    NavigateToFeedbackBanner();
                }
                else if (deepLink?.View == DeepLinkingView.FishSpecies && loggedIn)
                {
                    NavigateToFishSpecies();
                }
                else if (deepLink?.View == DeepLinkingView.UserProfileGear && loggedIn)
                {
                    NavigateToUserProfileGear(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.Login)
                {
                    // From here to the announcement branch, the views have no login condition, so
                    // these links work before sign-in.
                    NavigateToLogin();
                }
                else if (deepLink?.View == DeepLinkingView.LoginWithEmail)
                {
                    NavigateToLoginWithEmail();
                }
                else if (deepLink?.View == DeepLinkingView.PasswordReset)
                {
                    NavigateToPasswordReset(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.LeaveReview)
                {
                    NavigateToLeaveReview();
                }
                else if (deepLink?.View == DeepLinkingView.QuickTipVideoTutorials)
                {
                    NavigateToQuickTipVideoTutorials();
                }
                else if (deepLink?.View == DeepLinkingView.Activities)
                {
                    NavigateToActivities();
                }
                else if (deepLink?.View == DeepLinkingView.NotificationSettings)
                {
                    NavigateToNotificationSettings();
                }
                else if (deepLink?.View == DeepLinkingView.GlobalAnnouncement)
                {
                    // Global announcements are not required to be the first link. Later branches
                    // pass deepLink, so a chained hint's own Entity and
                    // ViewParameters are used in those branches.
                    NavigateToGlobalAnnouncement(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.BodyOfWater && loggedIn)
                {
                    NavigateToBodyOfWater(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.SetFishingRegion && loggedIn)
                {
                    NavigateToSetFishingRegion(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.Discover && loggedIn)
                {
                    NavigateToDiscover(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.Feeds && loggedIn)
                {
                    NavigateToFeeds(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.MoreMenu && loggedIn)
                {
                    NavigateToMoreMenu(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.CreateEntity && loggedIn)
                {
                    NavigateToCreateEntity(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.UserProfileEdit && loggedIn)
                {
                    NavigateToEditProfile(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.CatchStats && loggedIn)
                {
                    NavigateToCatchStats(deepLink);
                }
                else if (deepLink?.View == DeepLinkingView.CreatePostPopUp && loggedIn)
                {
                    // The create-post popup is not a view-model navigation; a messenger message is
                    // published and some subscriber shows it.
                    _messenger.Publish(new ShowCreatePostPopupMessage(this));
                }
                else
                {
                    // Reached for unknown views and for login-only views when no token is stored;
                    // the chain continues with the next hint.
                    _log.Exception(new Exception("Hint parameter is not a valid."));
                }
            }
        }

        /// <summary>
        /// With no Entity the stats default to the current user: EntityId falls back to the stored
        /// UserId and EntityType to User; a hint with an entity shows that entity's stats instead.
        /// </summary>
        private void NavigateToCatchStats(DeepLinkingHint hint)
        {
            Navigate<CatchStatsViewModel, CatchStatsViewModel.Parameters>(
                new CatchStatsViewModel.Parameters
                {
                    EntityId = hint.Entity?.Id ?? _preferences.UserId,
                    EntityType = hint.Entity?.EntityType ?? EntityType.User
                });
        }

        /// <summary>
        /// Maps the optional "tab" parameter to a tab index; the match is exact and case-sensitive,
        /// so "social" gives 2 but "Social" gives 0.
        /// </summary>
        private void NavigateToEditProfile(DeepLinkingHint hint)
        {
            var selectedTabIndex = 0;
            // A missing ViewParameters dictionary or missing "tab" key leaves the first tab
            // selected.
            if (hint.ViewParameters?.ContainsKey("tab") ?? false)
            {
                switch (hint.ViewParameters["tab"])
                {
                    case "about":
                        selectedTabIndex = 0;
                        break;
                    case "preferences":
                        selectedTabIndex = 1;
                        break;
                    case "social":
                        selectedTabIndex = 2;
                        break;
                    default:
                        selectedTabIndex = 0;
                        break;
                }
            }

            Navigate<MyProfileHomeViewModel, int>(selectedTabIndex);
        }

        /// <summary>
        /// Unverified accounts are diverted to the unverified-user handling and nothing is created.
        /// </summary>
        private void NavigateToCreateEntity(DeepLinkingHint hint)
        {
            if (!_preferences.IsAccountVerified)
            {
                _unverifiedUserService.HandleUnverifiedUser();
                return;
            }

            // Four entity types start the post-creation flow with the matching post type, groups
            // and pages open their creation screens, and any other type or a null Entity does
            // nothing and logs nothing.
            switch (hint.Entity?.EntityType)
            {
                case EntityType.Catch:
                    _postCreationFlowService.StartNewPost(AddPostTypes.Catch);
                    break;
                case EntityType.Report:
                    _postCreationFlowService.StartNewPost(AddPostTypes.Report);
                    break;
                case EntityType.PhotoPost:
                    _postCreationFlowService.StartNewPost(AddPostTypes.Generic);
                    break;
                case EntityType.Location:
                    _postCreationFlowService.StartNewPost(AddPostTypes.FishingSpot);
                    break;
                case EntityType.Group:
                    Navigate<GroupCreationBasicViewModel>();
                    break;
                case EntityType.Page:
                    Navigate<FAPageCreateGetStartedViewModel>();
                    break;
            }
        }

        /// <summary>
        /// Feeds open on the Global tab unless "tab" is exactly "local" or "following".
        /// </summary>
        private void NavigateToFeeds(DeepLinkingHint hint)
        {
            var openOn = FeedsType.Global;
            if (hint.ViewParameters?.ContainsKey("tab") ?? false)
            {
                switch (hint.ViewParameters["tab"])
                {
                    case "local":
                        openOn = FeedsType.Local;
                        break;
                    case "following":
                        openOn = FeedsType.Following;
                        break;
                    default:
                        openOn = FeedsType.Global;
                        break;
                }
            }

            Navigate<FeedsHomeViewModel, FeedsHomeViewModel.Parameters>(
                new FeedsHomeViewModel.Parameters()
                {
                    OpenOn = openOn
                });
        }

        /// <summary>
        /// The hint is accepted for a uniform signature but not read; the same holds for the
        /// discover and body-of-water helpers below.
        /// </summary>
        private void NavigateToMoreMenu(DeepLinkingHint hint)
        {
            Navigate<MoreViewModel>();
        }

        private void NavigateToDiscover(DeepLinkingHint hint)
        {
            Navigate<DiscoveryRandomCatchesViewModel>();
        }

        /// <summary>
        /// AllowBackButton is set so the region screen reached from a link can be left without
        /// choosing a region.
        /// </summary>
        private void NavigateToSetFishingRegion(DeepLinkingHint hint)
        {
            Navigate<SetRegionViewModel, SetRegionViewModel.Parameters>(
                new SetRegionViewModel.Parameters()
                {
                    AllowBackButton = true
                });
        }

        private void NavigateToBodyOfWater(DeepLinkingHint hint)
        {
            Navigate<BodyOfWaterListViewModel>();
        }

        /// <summary>
        /// async void, so the dispatch loop does not wait: later hints in the chain navigate while
        /// this waits one second, and the announcement then shows over whatever is on screen.
        /// </summary>
        async void NavigateToGlobalAnnouncement(DeepLinkingHint hint)
        {
            await Task.Delay(1000);
            // Requires hint.Entity to be set; a null Entity throws inside this async void method,
            // after the caller has moved on.
            await _globalAnnouncementsManager.ShowAnnouncement(hint.Entity.Id);
        }

        private void NavigateToNotificationSettings()
        {
            Navigate<NotificationSettingViewModel>();
        }

        /// <summary>
        /// Used as the logged-out root; builds the same parameters as NavigateToLogin, freshwater
        /// style in login mode.
        /// </summary>
        private void NavigateToEntryView()
        {
            Navigate<EntryViewModel, EntryViewModel.Parameters>(
                    new EntryViewModel.Parameters()
                    {
                        FreStyle = FreStyle.Freshwater,
                        EntryMode = EntryViewModel.Mode.Login
                    });
        }

        private void NavigateToHome()
        {
            Navigate<HomeViewModel>();
        }

        private void NavigateToActivities()
        {
            Navigate<ActivityHomeViewModel>();
        }

        /// <summary>
        /// Opens an angler profile on the Gear tab; the Id comes from the hint, while image and
        /// full name come from the stored current-user preferences regardless of that Id.
        /// </summary>
        private void NavigateToUserProfileGear(DeepLinkingHint hint)
        {
            Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(
                new AnglerProfileViewModel.Parameters()
                {
                    AnglerProfile = new AnglerDetailModel()
                         {
                             Id = hint.Entity.Id,
                             ProfileImage = _preferences.ProfileMedia,
                             FullName = $"{_preferences.FirstName} {_preferences.LastName}"
                         },
                    LandingPage = AnglerProfileViewModel.PageTypes.Gear
                });
        }

        private void NavigateToFishSpecies()
        {
            Navigate<FishSpeciesListViewModel>();
        }

        /// <summary>
        /// Opens a fixed address in the in-app browser; the hint carries no URL for this view.
        /// </summary>
        private void NavigateToQuickTipVideoTutorials()
        {
            Navigate<InAppBrowserViewModel, InAppBrowserViewModel.Parameters>(
                           new InAppBrowserViewModel.Parameters()
                           {
                               Url = "https://www.vimeo.com/renvarex"
                           });
        }

        private void NavigateToFeedback()
        {
            Navigate<FeedbackViewModel, FeedbackViewModel.Parameters>(
                new FeedbackViewModel.Parameters()
                {
                    FeedbackType = FeedbackType.GeneralFeedback
                });
        }

        /// <summary>
        /// Shows a banner on the current screen instead of pushing a view model.
        /// </summary>
        private void NavigateToFeedbackBanner()
        {
            _bannerFeedbackService.ShowFeedbackBanner();
        }

        /// <summary>
        /// Leaves navigation to the rating service; no view model is pushed.
        /// </summary>
        private void NavigateToLeaveReview()
        {
            _rateUs.GoToReviewPage();
        }

        private void NavigateToLogin()
        {
            Navigate<EntryViewModel, EntryViewModel.Parameters>(
                new EntryViewModel.Parameters()
                {
                    FreStyle = FreStyle.Freshwater,
                    EntryMode = EntryViewModel.Mode.Login
                });
        }

        private void NavigateToLoginWithEmail()
        {
            Navigate<LoginViewModel>();
        }

        /// <summary>
        /// Both "userId" and "code" are read by indexer without a ContainsKey check, unlike the
        /// "tab" lookups, so a hint missing either key or with null ViewParameters throws here.
        /// </summary>
        private void NavigateToPasswordReset(DeepLinkingHint hint)
        {
            Navigate<PasswordViewModel, PasswordViewModel.Parameters>(
                new PasswordViewModel.Parameters()
                {
                    UserId = hint.ViewParameters["userId"],
                    ResetCode = hint.ViewParameters["code"],
                    Mode = PasswordViewModel.Mode.PasswordReset
                }); ;
        }

        private void NavigateToGroupsDiscover()
        {
            Navigate<GroupsViewModel>();
        }

        private void NavigateToPagesDiscover()
        {
            Navigate<FAPagesViewModel>();
        }

        private void NavigateToFindAnglers()
        {
            // Passes an empty Parameters object because this view model only exposes the
            // parameterized navigation.
            Navigate<FindAnglersViewModel, FindAnglersViewModel.Parameters>(new FindAnglersViewModel.Parameters());
        }

        private void NavigateToForecast()
        {
            Navigate<ForecastQuickViewModel>();
        }

        private void NavigateToMap()
        {
            Navigate<DiscoverMapViewModel>();
        }

        /// <summary>
        /// Shows the share menu in invite mode with the add-friends message; the first argument is
        /// passed as null and the selection is reported through OnInviteOptionSelected.
        /// </summary>
        private void NavigateToInviteToApp()
        {
            var message = _shareMessageFactory.GetAddFriendsMessage();
            _sharingMenu.Show(null, message, SharingMenuMode.Invite, OnInviteOptionSelected);
        }

        /// <summary>
        /// Resolves the owning post from the entity's ancestors: when Entity is a Comment its
        /// parent is the post, otherwise the grandparent is. For a reply R under comment C on post
        /// P, PostId is P, CommentSelected is R and its Parent is C.
        /// </summary>
        private void NavigateToPostComments(DeepLinkingHint hint)
        {
            // Entity and the needed ParentEntity links must be non-null; a chain one level shorter
            // than the type implies throws here.
            var parameters = new CommentsViewModel.Parameters
            {
                PostId = hint.Entity.EntityType == EntityType.Comment ? 
                            hint.Entity.ParentEntity.Id : 
                            hint.Entity.ParentEntity.ParentEntity.Id,

                PostType = hint.Entity.EntityType == EntityType.Comment ? 
                            hint.Entity.ParentEntity.EntityType : 
                            hint.Entity.ParentEntity.ParentEntity.EntityType,

                CommentSelected = new CommentModel { Id = hint.Entity.Id }
            };

            // Only when the direct parent is itself a comment does the selected comment get a
            // parent, so a top-level comment gets none.
            if (hint.Entity.ParentEntity.EntityType == EntityType.Comment)
            {
                parameters.CommentSelected.Parent = new CommentModel { Id = hint.Entity.ParentEntity.Id };
            }

            Navigate<CommentsViewModel,CommentsViewModel.Parameters>(parameters);
        }

        /// <summary>
        /// Opens a page by Id; the "tab" value is parsed as a PageTypes name, and a failed parse
        /// leaves LandingPage at its default.
        /// </summary>
        private void NavigateToFAPageDetails(DeepLinkingHint hint)
        {
            var parameters = new FAPageDetailsViewModel.Parameters()
            {
                FAPage = new FAPage { Id = hint.Entity.Id }
            };

            if (hint.ViewParameters?.ContainsKey("tab") ?? false)
            {
                // Enum.TryParse is case-sensitive here and also accepts numeric strings, so "2"
                // succeeds even if no member has that value.
                if (Enum.TryParse<FAPageDetailsViewModel.PageTypes>(hint.ViewParameters["tab"], out var pageType))
                {
                    parameters.LandingPage = pageType;
                }
            }

            Navigate<FAPageDetailsViewModel, FAPageDetailsViewModel.Parameters>(parameters);
        }

        /// <summary>
        /// Opens the group's people screen directly on the Requests tab; no tab parameter is read.
        /// </summary>
        private void NavigateToGroupRequests(DeepLinkingHint hint)
        {
            var parameters = new GroupPeopleViewModel.Parameters()
            {
                GroupId = hint.Entity.Id,
                LandingPage = GroupPeopleViewModel.PageTypes.Requests
            };

            Navigate<GroupPeopleViewModel, GroupPeopleViewModel.Parameters>(parameters);
        }

        /// <summary>
        /// Same tab handling as page details, using TabTypes names for the initial tab.
        /// </summary>
        private void NavigateToGroupDetails(DeepLinkingHint hint)
        {
            var parameters = new GroupDetailsViewModel.Parameters()
            {
                Group = new Group { Id = hint.Entity.Id }
            };

            if (hint.ViewParameters?.ContainsKey("tab") ?? false)
            {
                if (Enum.TryParse<GroupDetailsViewModel.TabTypes>(hint.ViewParameters["tab"], out var pageType))
                {
                    parameters.InitialTabIndex = pageType;
                }
            }

            Navigate<GroupDetailsViewModel, GroupDetailsViewModel.Parameters>(parameters);
        }

        /// <summary>
        /// Already verified accounts get no navigation at all for this link.
        /// </summary>
        private void NavigateToEmailVerification()
        {
            if (!_preferences.IsAccountVerified)
            {
                var parameters = new VerifyAccountViewModel.Parameters();
                Navigate<VerifyAccountViewModel, VerifyAccountViewModel.Parameters>(parameters);
            }
        }

        /// <summary>
        /// Either identifier may be absent: Id is null without an Entity, and UserName is null
        /// without a "username" parameter, so the profile screen gets whichever the link supplied.
        /// </summary>
        private void NavigateToUserProfile(DeepLinkingHint hint)
        {
            var anglerProfile = new AnglerDetailModel
            {
                Id = hint.Entity?.Id,
                UserName = hint.ViewParameters?.ContainsKey("username") ?? false ? hint.ViewParameters["username"] : null
            };

            var parameters = new AnglerProfileViewModel.Parameters()
            {
                AnglerProfile = anglerProfile,
            };

            if (hint.ViewParameters?.ContainsKey("tab") ?? false)
            {
                if (Enum.TryParse<AnglerProfileViewModel.PageTypes>(hint.ViewParameters["tab"], out var pageType))
                {
                    parameters.LandingPage = pageType;
                }
            }

            Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(parameters);
        }

        /// <summary>
        /// Requires a non-null Entity; its Id and EntityType pass straight through as the post
        /// identity.
        /// </summary>
        private void NavigateToPostDetail(DeepLinkingHint hint)
        {
            Navigate<PostDetailViewModel, PostDetailViewModel.Parameters>(
                new PostDetailViewModel.Parameters()
                {
                    PostId = hint.Entity.Id,
                    PostType = hint.Entity.EntityType
                });
        }

        /// <summary>
        /// Implemented per platform to present a view model that takes no parameters.
        /// </summary>
        protected abstract void Navigate<T>() where T : IMvxViewModel;

        /// <summary>
        /// Implemented per platform to present a view model that receives parameters of type W.
        /// </summary>
        protected abstract void Navigate<T, W>(W parameters) where T : IMvxViewModel<W>;
        
        private void OnInviteOptionSelected(MenuItem menuItem)
        {
            // The tracked name joins a fixed prefix with the menu item's title, so a title "Email"
            // yields "invite_from_more_source_Email".
            _marketingTracker.TrackInviteUse("invite_from_more_source_" + menuItem.Title);
        }
    }
}
