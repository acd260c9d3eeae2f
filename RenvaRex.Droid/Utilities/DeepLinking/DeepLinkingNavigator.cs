/*
 * Android deep-link navigator that fills in the two navigation hooks of the shared base by
 * forwarding them to the MvvmCross navigation service. Every other dependency goes straight to the
 * base constructor. The tasks returned by the navigation service are handed to FireAndForget
 * rather than awaited, so these hooks return before the target screen appears.
 */
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Post;
using RenvaRex.Core.Utilities.Announcements;
using RenvaRex.Core.Utilities.DeepLinking;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Droid.Utilities.DeepLinking
{
    public class DeepLinkingNavigator : DeepLinkingNavigatorCore
    {
        /// <summary>
        /// Only the Navigate overrides use this; the base class receives all the other
        /// collaborators.
        /// </summary>
        protected IMvxNavigationService _navigationService;
        public DeepLinkingNavigator(IMvxNavigationService navigationService,  IDeepLinkingHintFactory deepLinkingHintFactory, ILog log, ICurrentViewModelPresenter currViewModel, IPreferences preferences, ISharingMenu sharingMenu, IShareMessageFactory shareMessageFactory, IMarketingTracker marketingTracker, IRateUs rateUs, IBannerFeedbackService bannerFeedbackService, IPostCreationFlowService postCreationFlowService, IUnverifiedUserService unverifiedUserService, IGlobalAnnouncementsManager globalAnnouncementsManager, IMvxMessenger messenger) : base(deepLinkingHintFactory, log, currViewModel, preferences, sharingMenu, shareMessageFactory, marketingTracker, rateUs, bannerFeedbackService, postCreationFlowService, unverifiedUserService, globalAnnouncementsManager, messenger)
        {
            _navigationService = navigationService;
        }

        protected override void Navigate<T>()
        {
            // The override returns void, so the navigation task is passed to FireAndForget instead
            // of being awaited.
            _navigationService.Navigate<T>().FireAndForget();
        }

        protected override void Navigate<T, W>(W parameters)
        {
            // Same as the parameterless overload, but the target view model also receives
            // parameters of type W.
            _navigationService.Navigate<T, W>(parameters).FireAndForget();
        }
    }
}
