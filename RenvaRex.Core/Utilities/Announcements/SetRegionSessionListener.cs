/*
 * Defines a session listener with the id "SetRegion" and new-session priority 3. It sends the user
 * to the region setup screen when preferences show no region is set. The action returns true when
 * it navigates and false when a region already exists.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Infraestructure;
using RenvaRex.Core.Utilities.SessionManagement;
using RenvaRex.Core.ViewModels.FishingRegion;
using MvvmCross.Navigation;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Announcements
{
    public class SetRegionSessionListener : BaseGlobalCommunicationSessionListener, ISetRegionSessionListener
    {
        private IMvxNavigationService _navigationService;
        protected override int NewSessionHandlerPriority => 3;
        protected override string Id => "SetRegion";
        public SetRegionSessionListener(
            ISessionTracker sessionTracker,
            IGlobalCommunicationsCoordinator globalCommunicationsCoordinator,
            IPreferences preferences,
            IServiceLocator serviceLocator,
            IMvxNavigationService navigationService)
            :
            base(
                sessionTracker,
                globalCommunicationsCoordinator,
                preferences,
                serviceLocator)
        {
            _navigationService = navigationService;
        }
        protected override async Task<bool> GlobalCommunicationActionAsync()
        {
            // _preferences is inherited from the base class. The check runs on every call, so once
            // a region is saved this listener stops navigating.
            if (!_preferences.IsRegionSet)
            {
                // Waits two seconds before opening the region setup screen. The wait is inside the
                // awaited task, so whoever awaits the action also waits.
                await Task.Delay(2000);
                await _navigationService.Navigate<SetRegionHomeViewModel>();
                return true;
            }
            return false;
        }
    }
}
