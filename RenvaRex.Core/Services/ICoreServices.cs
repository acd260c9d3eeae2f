/*
 * Bundles shared app services behind one interface, so a consumer can take a single dependency.
 * Through read-only properties it reaches marketing tracking, comments, follow and like helpers,
 * logging, preferences, storage, navigation, messaging, networking, localization, error codes and
 * task running. With only getters, a consumer cannot replace a service through this interface.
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
    public interface ICoreServices
    {
        IMarketingTracker MarketingTracker { get; }
        IBannerFeedbackService BannerFeedbackService { get; }
        IPopupInviteFriends PopupInviteFriends { get; }
        ICommentsService CommentsService { get; }
        ICommonPickers CommonPickers { get; }
        IFollowHelper FollowHelper { get; }
        ILikesHelper LikeHelper { get; }
        ILoadingService LoadingService { get; }
        ILog Log { get; }
        IPreferences Preferences { get; }
        IMembershipLevelService MembershipService { get; }
        IRateUs RateUs { get; }
        IStorage Storage { get; }
        IUserInteraction UserInteraction { get; }
        /// <summary>
        /// Typed as the MvvmCross IMvxNavigationService, so members added by IFANavigationService
        /// need a cast to be reached from here.
        /// </summary>
        IMvxNavigationService NavigationService { get; }
        IFAMvxMessenger Messenger { get; }
        INetworking Networking { get; }
        IUnverifiedUserService UnverifiedUserService { get; }
        IJsonService JsonService { get; }
        ISessionTracker SessionTracker { get; }
        ILocalizationService LocalizationService { get; }
        IProtectedExecuter ProtectedExecuter { get; }
        IErrorCodeManager ErrorCodeManager { get; }
        ITaskRunner TaskRunner { get; }
    }
}
