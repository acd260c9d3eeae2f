/*
 * Registers an announcement session listener with the id "AppCenterDistribution" and a new-session
 * handler priority of 12. It opts out of the one-communication-per-session limit and is not marked
 * forbidden. Its action does nothing and returns false. The injected enable checker is kept in a
 * field, but this class's code never reads it.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Infraestructure;
using RenvaRex.Core.Utilities.SessionManagement;
using RenvaRex.Core.ViewModels.Dialogs;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Announcements
{
    public class AppCenterDistributionSessionListener : BaseGlobalCommunicationSessionListener, IAppCenterDistributionSessionListener
    {
        private readonly IAppCenterDistributionEnableChecker _appCenterDistributionEnableChecker;
        /// <summary>
        /// Value 12 is passed to the base class through this override. How it orders this listener
        /// against others, such as SetRegion's 3, is decided there.
        /// </summary>
        protected override int NewSessionHandlerPriority => 12;
        protected override bool ShouldHonorOneCommunicationPerSession => false;
        protected override bool IsForbidden => false;
        protected override string Id => "AppCenterDistribution";
        public AppCenterDistributionSessionListener(
            ISessionTracker sessionTracker,
            IGlobalCommunicationsCoordinator globalCommunicationsCoordinator,
            IPreferences preferences,
            IServiceLocator serviceLocator,
            IAppCenterDistributionEnableChecker appCenterDistributionEnableChecker
            )
            :
            base(
                sessionTracker,
                globalCommunicationsCoordinator,
                preferences,
                serviceLocator)
        {
            _appCenterDistributionEnableChecker = appCenterDistributionEnableChecker;
        }

        /// <summary>
        /// Completes without awaiting anything and gives false on every call.
        /// </summary>
        protected override async Task<bool> GlobalCommunicationActionAsync()
        {
            return false;
        }
    }
}
