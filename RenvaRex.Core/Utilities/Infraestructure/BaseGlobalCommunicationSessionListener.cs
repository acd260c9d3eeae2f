using System.Threading.Tasks;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.SessionManagement;

namespace RenvaRex.Core.Utilities.Infraestructure
{
    /// <summary>
    /// Base of the listeners that show something when a session starts. Initialize registers the
    /// listener with the session tracker at NewSessionHandlerPriority; each new session hands
    /// GlobalCommunicationActionAsync to the communications coordinator, unless IsForbidden.
    /// </summary>
    public abstract class BaseGlobalCommunicationSessionListener
    {
        protected readonly ISessionTracker _sessionTracker;
        protected readonly IGlobalCommunicationsCoordinator _globalCommunicationsCoordinator;
        protected readonly IPreferences _preferences;
        protected readonly IServiceLocator _serviceLocator;

        protected BaseGlobalCommunicationSessionListener(
            ISessionTracker sessionTracker,
            IGlobalCommunicationsCoordinator globalCommunicationsCoordinator,
            IPreferences preferences,
            IServiceLocator serviceLocator)
        {
            _sessionTracker = sessionTracker;
            _globalCommunicationsCoordinator = globalCommunicationsCoordinator;
            _preferences = preferences;
            _serviceLocator = serviceLocator;
        }

        /// <summary>
        /// Lower values run earlier when a session is created.
        /// </summary>
        protected abstract int NewSessionHandlerPriority { get; }

        /// <summary>
        /// Names the communication for the coordinator.
        /// </summary>
        protected abstract string Id { get; }

        /// <summary>
        /// True skips the communication when another one was already shown in this session.
        /// </summary>
        protected virtual bool ShouldHonorOneCommunicationPerSession => true;

        /// <summary>
        /// True skips the communication for new sessions altogether.
        /// </summary>
        protected virtual bool IsForbidden => false;

        /// <summary>
        /// A user is signed in.
        /// </summary>
        protected bool IsLoggedIn => !string.IsNullOrEmpty(_preferences.UserId);

        /// <summary>
        /// Shows the communication if it applies; true when something was shown.
        /// </summary>
        protected abstract Task<bool> GlobalCommunicationActionAsync();

        public void Initialize()
        {
            _sessionTracker.AddSessionCreatedHandler(OnSessionCreated, NewSessionHandlerPriority);
        }

        private void OnSessionCreated(Session session)
        {
            if (IsForbidden)
                return;

            // Not awaited: the coordinator queues the communication, and session creation does
            // not wait for it. Exceptions are contained by the coordinator.
            _ = _globalCommunicationsCoordinator.ExecuteGlobalCommunication(new GlobalCommunication
            {
                Name = Id,
                Action = GlobalCommunicationActionAsync,
                ShouldHonorOneCommunicationPerSession = ShouldHonorOneCommunicationPerSession,
                ShouldEncapsulateExceptions = true
            });
        }
    }
}
