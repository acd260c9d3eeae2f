using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.TackleGear.Components;
using RenvaRex.Core.ViewModels.TackleGear.Utils;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    /// <summary>
    /// The user's own tackle box to browse: the gear of the category picked in the category tabs,
    /// page by page; a row opens the gear's details. It keeps itself in step when gear is added to
    /// or taken out of the tackle box anywhere in the app.
    /// </summary>
    public class TackleBoxViewModel : TackleBoxBaseViewModel
    {
        public TackleBoxViewModel(
            ICoreServices coreServices,
            ITackleGearService tackleGearService,
            ISearchRecentlyUsedManager recentlyUsedManager,
            ITackleGearListItemBuilder listItemBuilder,
            IMessageViewModelComponent messageViewModelComponent,
            IDetailsNavigationService detailsNavigationService,
            IReviewSummaryUpdater reviewSummaryUpdater,
            ITackleGearCategoriesViewModelComponent tackleGearCategoriesViewModelComponent,
            IContextMenu contextMenu,
            ITackleGearSetupState tackleGearSetupState,
            IMvxHelper mvxHelper)
            : base(coreServices,
                  tackleGearService,
                  recentlyUsedManager,
                  listItemBuilder,
                  messageViewModelComponent,
                  detailsNavigationService,
                  reviewSummaryUpdater,
                  tackleGearCategoriesViewModelComponent,
                  contextMenu,
                  tackleGearSetupState,
                  mvxHelper)
        {
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Tackle Box";
        }
    }
}
