/*
 * Shows the fish species lookup list, where tapping a species opens its details instead of picking
 * it. Initialize forces the NoPick list mode before running the base initialization, whatever
 * parameters navigation supplied. ShowDetail passes the species id, its clean title and its
 * primary image to the detail screen, which can then show the name and photo before its own load
 * finishes.
 */
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.FishSpecies.Components;
using RenvaRex.Core.ViewModels.FishSpecies.Utils;

namespace RenvaRex.Core.ViewModels.FishSpecies
{
    /// <summary>
    /// The look-up-fish-species screen: species near the user with a search, and tapping a
    /// species opens its details.
    /// </summary>
    public class FishSpeciesListViewModel : FishSpeciesBaseListViewModel
    {
        public FishSpeciesListViewModel(
            ICoreServices coreServices,
            IFishSpeciesDataLoader fishSpeciesDataLoader,
            IRecentlyUsedManager recentlyUsedManager,
            IListItemBuilder listItemBuilder,
            IFishSpeciesSearchViewModelComponent fishSpeciesSearchViewModelComponent,
            ILocationService locationService,
            IMvxHelper mvxHelper)
            : base(coreServices,
                  fishSpeciesDataLoader,
                  recentlyUsedManager,
                  listItemBuilder,
                  fishSpeciesSearchViewModelComponent,
                  locationService,
                  mvxHelper)
        {
            ViewName = Strings.LookupFishSpecies;
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Fish Species - Lookup";
        }

        public override async Task Initialize()
        {
            // Must come before base.Initialize so the base loads the list in NoPick mode. It
            // replaces any mode an earlier Prepare set.
            base.Prepare(new Parameters { ListMode = ListMode.NoPick });
            await base.Initialize();
        }

        protected override async Task ShowDetail(FAListDataItem item)
        {
            // A null item or an item without an id does nothing.
            if (string.IsNullOrEmpty(item?.Id))
            {
                return;
            }

            // PrimaryImage may be null, in which case the detail screen gets no photo.
            await NavigationService.Navigate<PagedFishSpeciesDetailViewModel, PagedFishSpeciesDetailViewModel.Parameters>(
                new PagedFishSpeciesDetailViewModel.Parameters(item.Id, item.CleanTitle, item.PrimaryImage?.Image));
        }
    }
}
