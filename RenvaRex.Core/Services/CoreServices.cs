/*
 * Bundles 24 shared helpers into one object exposed through ICoreServices, so a view model
 * receives them together. The constructor only stores each argument in a get-only property for the
 * same role: no calls, no checks, and no shared state beyond the references held. Once the object
 * is built, its set of helpers cannot be changed through this class.
 */
using RenvaRex.Core.Services.Localization;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Services.Retryable.Utils;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.SessionManagement;
using RenvaRex.Core.Utilities.ViewModels;
using RenvaRex.Core.Utilities.Threading;
using MvvmCross.Navigation;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Parameter object that gathers the helpers every screen uses, so a view model takes one
    /// argument instead of many. Assigned as given.
    /// </summary>
    public class CoreServices : ICoreServices
    {
        /// <summary>
        /// Every property is get-only, so no screen holding this object can swap a helper for the
        /// others after construction; a different set needs a new CoreServices.
        /// </summary>
        public IMarketingTracker MarketingTracker { get; }
        public IBannerFeedbackService BannerFeedbackService { get; }
        public IPopupInviteFriends PopupInviteFriends { get; }
        public ICommentsService CommentsService { get; }
        public ICommonPickers CommonPickers { get; }
        public IFollowHelper FollowHelper { get; }
        /// <summary>
        /// Named LikeHelper although its type is ILikesHelper, so a search by the type's name will
        /// not find uses of this property.
        /// </summary>
        public ILikesHelper LikeHelper { get; }
        public ILoadingService LoadingService { get; }
        public ILog Log { get; }
        public IPreferences Preferences { get; }
        /// <summary>
        /// Named MembershipService although its type is IMembershipLevelService.
        /// </summary>
        public IMembershipLevelService MembershipService { get; }
        public IRateUs RateUs { get; }
        public IStorage Storage { get; }
        public IUserInteraction UserInteraction { get; }
        public IMvxNavigationService NavigationService { get; }
        /// <summary>
        /// Typed IFAMvxMessenger, the messenger whose PublishAsync delivers FAMvxMessageAsync
        /// messages asynchronously.
        /// </summary>
        public IFAMvxMessenger Messenger { get; }
        public INetworking Networking { get; }
        public IUnverifiedUserService UnverifiedUserService { get; }
        public IJsonService JsonService { get; }
        public ISessionTracker SessionTracker { get; }
        public ILocalizationService LocalizationService { get; }
        public IProtectedExecuter ProtectedExecuter { get; }
        /// <summary>
        /// An ErrorCodeManager keeps what it was told through Add, SetDefaultMessage and
        /// SetEntityType between Translate calls. So if this is one, every user of this
        /// CoreServices sees the same settings.
        /// </summary>
        public IErrorCodeManager ErrorCodeManager { get; }
        public ITaskRunner TaskRunner { get; }

        /// <summary>
        /// Parameters follow the property order. Adding a helper takes a parameter, a property and
        /// an assignment here, and every construction of CoreServices must then pass the new
        /// argument.
        /// </summary>
        public CoreServices(
            IMarketingTracker marketingTracker,
            IBannerFeedbackService bannerFeedbackService,
            IPopupInviteFriends popupInviteFriends,
            ICommentsService commentsService,
            ICommonPickers commonPickers,
            IFollowHelper followHelper,
            ILikesHelper likeHelper,
            ILoadingService loadingService,
            ILog log,
            IPreferences preferences,
            IMembershipLevelService membershipService,
            IRateUs rateUs,
            IStorage storage,
            IUserInteraction userInteraction,
            IMvxNavigationService navigationService,
            IFAMvxMessenger messenger,
            INetworking networking,
            IUnverifiedUserService unverifiedUserService,
            IJsonService jsonService,
            ISessionTracker sessionTracker,
            ILocalizationService localizationService,
            IProtectedExecuter protectedExecuter,
            IErrorCodeManager errorCodeManager,
            ITaskRunner taskRunner)
        {
            // References are stored without null checks, so a null argument leaves its property
            // null until someone dereferences it.
            MarketingTracker = marketingTracker;
            BannerFeedbackService = bannerFeedbackService;
            PopupInviteFriends = popupInviteFriends;
            CommentsService = commentsService;
            CommonPickers = commonPickers;
            FollowHelper = followHelper;
            LikeHelper = likeHelper;
            LoadingService = loadingService;
            Log = log;
            Preferences = preferences;
            MembershipService = membershipService;
            RateUs = rateUs;
            Storage = storage;
            UserInteraction = userInteraction;
            NavigationService = navigationService;
            Messenger = messenger;
            Networking = networking;
            UnverifiedUserService = unverifiedUserService;
            JsonService = jsonService;
            SessionTracker = sessionTracker;
            LocalizationService = localizationService;
            ProtectedExecuter = protectedExecuter;
            ErrorCodeManager = errorCodeManager;
            TaskRunner = taskRunner;
        }
    }
}
