/*
 * Shared base for screens that list pages. It holds the pages service for subclasses and exposes a
 * RunningInitialLoad flag that stays true while the inherited initialization runs. It also
 * supplies the navigation to page details, the create-page flow and the fixed texts for an empty
 * list.
 */
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAPages.Utils;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.FAPages
{
    public abstract class FAPagesListViewModel : BaseListViewModel<FAPageListItem, IReadonlyFAPage>
    {
        protected readonly IFAPagesService _faPagesService;

        public bool RunningInitialLoad
        {
            get => _runningInitialLoad;
            set => SetProperty(ref _runningInitialLoad, value);
        }

        /// <summary>
        /// The flag starts as true, so a bound view shows the loading state even before Initialize
        /// runs.
        /// </summary>
        private bool _runningInitialLoad = true;

        protected FAPagesListViewModel(ICoreServices coreServices, IFAPagesService faPagesService, IFAPageListItemBuilder listItemBuilder) : base(coreServices, listItemBuilder)
        {
            _faPagesService = faPagesService;
        }

        public override async Task Initialize()
        {
            try
            {
                RunningInitialLoad = true;
                await base.Initialize();
            }
            finally
            {
                // The flag is cleared in finally, so it drops back to false even when the initial
                // load throws.
                RunningInitialLoad = false;
            }
        }

        protected override async Task NavigateToDetails(IReadonlyFAPage originalItem)
        {
            await NavigationService.Navigate<FAPageDetailsViewModel, FAPageDetailsViewModel.Parameters>(new() { FAPage = originalItem });
        }

        protected override async Task MessageAction()
        {
            // Unverified accounts are sent to the unverified-user handling and return early; only
            // verified users reach the page-creation start screen.
            if(!Preferences.IsAccountVerified)
            {
                await UnverifiedUserService.HandleUnverifiedUser();
                return;
            }

            await NavigationService.Navigate<FAPageCreateGetStartedViewModel>();
        }

        protected override string GetEmptyMessageTitle()
        {
            return Strings.RenvaRexPage_YouAreNotMemberAnyPageTitle;
        }

        protected override string GetEmptyMessage()
        {
            return Strings.RenvaRexPage_NotMemberAnyPage;
        }

        protected override string GetEmptyMessageActionTitle()
        {
            return Strings.RenvaRexPage_NotMemberAnyPageAction;
        }
    }
}
