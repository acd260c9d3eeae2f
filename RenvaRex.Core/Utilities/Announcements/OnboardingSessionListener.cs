/*
 * Shows the onboarding intro as a fullscreen bottom sheet for a logged-in user who has not
 * completed onboarding, at most once per process. The constructor subscribes to membership-level
 * change messages on the main thread. The first message completes a task source after a 100 ms
 * delay and drops the subscription. GlobalCommunicationActionAsync waits up to 15 seconds for that
 * signal before deciding whether to navigate.
 */
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Infraestructure;
using RenvaRex.Core.Utilities.SessionManagement;
using RenvaRex.Core.Utilities.Threading;
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.ViewModels.Registration;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Announcements
{
    public class OnboardingSessionListener : BaseGlobalCommunicationSessionListener, IOnboardingSessionListener
    {
        private IMvxNavigationService _navigationService;
        private readonly ITaskRunner _taskRunner;
        private readonly ILog _log;
        private IFAMvxMessenger _messenger;
        private MvxSubscriptionToken _membershipChangedSubscription;
        private TaskCompletionSource<bool> _membershipChangedTcs;
        /// <summary>
        /// Static, so it is shared by every instance; once set, no instance navigates again in this
        /// process.
        /// </summary>
        private static bool _hasAlreadyShown = false;

        protected override int NewSessionHandlerPriority => 4;
        protected override bool ShouldHonorOneCommunicationPerSession => false;
        protected override string Id => "Onboarding";
        

        public OnboardingSessionListener(ISessionTracker sessionTracker, IGlobalCommunicationsCoordinator globalCommunicationsCoordinator, IPreferences preferences, IServiceLocator serviceLocator, IMvxNavigationService navigationService, ITaskRunner taskRunner, ILog log) : base(sessionTracker, globalCommunicationsCoordinator, preferences, serviceLocator)
        {
            _navigationService = navigationService;
            _taskRunner = taskRunner;
            _log = log;
            _messenger = serviceLocator.Resolve<IFAMvxMessenger>();
            _membershipChangedSubscription = _messenger.SubscribeOnMainThread<MembershipLevelsChangedMessage>(OnMembershipChanged);
            // Created once and never reset, so after the first membership change every later wait
            // completes at once.
            _membershipChangedTcs = new TaskCompletionSource<bool>();
        }

        private void OnMembershipChanged(MembershipLevelsChangedMessage obj)
        {
            _taskRunner.Run(async () =>
            {
                await Task.Delay(100);
                // TrySetResult does not throw if a second message completes the source again
                // before the subscription is gone.
                _membershipChangedTcs?.TrySetResult(true);
                _membershipChangedSubscription?.Dispose();
                _membershipChangedSubscription = null;
            });
        }

        protected override async Task<bool> GlobalCommunicationActionAsync()
        {
            if (!IsLoggedIn)
                return false;

            var timeoutTask = Task.Delay(15000);
            // If 15 seconds pass first, the method returns false without navigating; the delay
            // task is left to finish on its own.
            if (await Task.WhenAny(_membershipChangedTcs.Task, timeoutTask) == timeoutTask)
            {
                _log.Error("Timeout waiting for membership change");
                return false;
            }

            if (!_preferences.HasCompletedOnboarding && !_hasAlreadyShown)
            {
                // Set before the awaited navigation, so a call that starts while navigation is in
                // progress returns false.
                _hasAlreadyShown = true;
                var userOnboardingIntroParameters = new UserOnboardingIntroViewModel.UserOnboardingIntroParameters();
                await _navigationService.Navigate<UserOnboardingIntroViewModel, UserOnboardingIntroViewModel.UserOnboardingIntroParameters>(userOnboardingIntroParameters, PresentationValueKeys.FullscreenBottomSheetBundle);
                return true;
            }

            return false;
        }
    }
}
