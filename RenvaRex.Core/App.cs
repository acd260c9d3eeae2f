using MvvmCross.IoC;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Announcements;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.SessionManagement;

namespace RenvaRex.Core
{
    /// <summary>
    /// The application: registers Core's services, helpers and view-model components, and starts on
    /// the screen that <see cref="AppStart"/> picks. The platform's Setup registers the platform
    /// services before Initialize runs.
    /// </summary>
    public class App : MvxApplication
    {
        /// <summary>
        /// Classes with these name endings hold no single screen's state: one instance each, made on
        /// first use.
        /// </summary>
        private static readonly string[] SingletonEndings =
        {
            "Service", "Services", "ServiceNew", "Helper", "Builder", "Converter", "Strategy", "Factory",
            "Tracker", "Manager", "Listener", "Loader", "State", "Cache", "Coordinator", "Validator",
            "Evaluator", "Storage", "Monitor", "Locator", "Detector", "Updater", "Transform", "Backdoors",
            "Subscription", "Recognizer", "Checker", "Queue", "Hash", "Menu", "Runner", "Interaction",
            "Facade", "Auth", "Friends", "Tracking", "Distance", "Banner",
        };

        /// <summary>
        /// Classes with these name endings keep the state of the screen that owns them: a new instance
        /// for each owner.
        /// </summary>
        private static readonly string[] PerOwnerEndings =
        {
            "Component", "Mediator", "Executer", "Executor",
        };

        public override void Initialize()
        {
            foreach (var ending in SingletonEndings)
            {
                CreatableTypes().EndingWith(ending).AsInterfaces().RegisterAsLazySingleton();
            }

            foreach (var ending in PerOwnerEndings)
            {
                CreatableTypes().EndingWith(ending).AsInterfaces().RegisterAsDynamic();
            }

            // These keep a search, a tag or a build in progress for the one screen or feed that
            // asked for them.
            foreach (var perOwner in new[]
                     {
                         typeof(ThrottleService), typeof(CoreFeedServices), typeof(ImpresionTracker),
                         typeof(ViewModels.Forecast.Build.ForecastBuilder), typeof(ViewModels.Maps.Data.MapDataLoader),
                         typeof(ViewModels.Searches.Utils.LocationSearchListDataLoader),
                         typeof(ViewModels.FAList.Following.FollowingListBuilderFacade),
                         typeof(ViewModels.CatchStats.Helpers.CatchStatsListItemsBuilder),
                         typeof(ViewModels.Favorites.Utils.FavoritesListHelper),
                         typeof(ViewModels.Groups.Utils.GroupEditHelper),
                         typeof(ViewModels.TackleGear.Utils.TackleGearSetupHelper),
                         typeof(ViewModels.MyProfile.Utils.MyMembershipCancelService),
                     })
            {
                new[] { perOwner }.AsInterfaces().RegisterAsDynamic();
            }

            Mvx.IoCProvider.RegisterType(typeof(IAdsCoordinator<>), typeof(AdsCoordinator<>));

            RegisterCustomAppStart<AppStart>();
        }

        /// <summary>
        /// Gives the installation its id, then starts the parts that listen for the session and the
        /// app's messages from the first screen on.
        /// </summary>
        public override Task Startup()
        {
            // The installation's id (the token requests' client id) is made on its first start and kept.
            var preferences = Mvx.IoCProvider.Resolve<IPreferences>();
            preferences.DeviceInstallationId ??= GuidHelpers.ToStringID(Guid.NewGuid());
            InitializeIfRegistered<ISessionTracker>(t => t.Initialize());
            InitializeIfRegistered<IGlobalCommunicationsCoordinator>(c => c.Initialize());
            InitializeIfRegistered<IOnboardingSessionListener>(l => l.Initialize());
            InitializeIfRegistered<ISetRegionSessionListener>(l => l.Initialize());
            InitializeIfRegistered<IAppCenterDistributionSessionListener>(l => l.Initialize());
            InitializeIfRegistered<IGlobalAnnouncementsManager>(m => m.Initialize());
            return base.Startup();
        }

        private static void InitializeIfRegistered<T>(Action<T> initialize) where T : class
        {
            if (Mvx.IoCProvider.TryResolve<T>(out var part))
            {
                initialize(part);
            }
        }
    }
}
