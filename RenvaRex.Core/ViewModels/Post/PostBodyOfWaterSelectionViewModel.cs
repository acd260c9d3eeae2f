/*
 * A body-of-water list used as a step of post creation. It reuses the shared list, search and map
 * behaviour of the base class. It changes only the tracking names, the navigation source, the
 * recently-used heading, the step run just before the picker closes, and the screen that "report
 * missing" opens. When a water is picked, its id and title are written onto the shared post state
 * and the water is added to the recently used list.
 */
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.BodyofWater;
using RenvaRex.Core.ViewModels.BodyofWater.Components;
using RenvaRex.Core.ViewModels.BodyofWater.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Maps.Utils;
using RenvaRex.Core.ViewModels.Post.Utils;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;

namespace RenvaRex.Core.ViewModels.Post
{
    /// <summary>
    /// Picks the body of water of the catch being created or edited. The chosen water is written
    /// to the shared post before the picker closes.
    /// </summary>
    public class PostBodyOfWaterSelectionViewModel : BaseBodyOfWaterListViewModel
    {
        /// <summary>
        /// Shared with the other post creation screens; this screen only writes the post's
        /// BodyOfWater.
        /// </summary>
        private readonly IPostCreationState _postState;

        public PostBodyOfWaterSelectionViewModel(
            ICoreServices coreServices,
            ILocationService locationService,
            IRecentlyUsedManager recentlyUsedManager,
            IListItemBuilder listItemBuilder,
            IMvxHelper mvxHelper,
            IBodyOfWaterListDataLoader bodyOfWaterListDataLoader,
            IBodyOfWaterSearchViewModelComponent bodyOfWaterSearchViewModelComponent,
            ILocationSearchListViewModelComponent locationSearchViewModel,
            IFAMapViewModelComponent mapViewModelComponent,
            IMapIconsHelper iconsHelper,
            ILocationAuthorizationService locationAuthorizationService,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
            IReviewSummaryUpdater reviewSummaryUpdater,
            IDetailsNavigationService detailsNavigationService,
            IPostCreationState postState)
            : base(
            coreServices,
            locationService,
            recentlyUsedManager,
            listItemBuilder,
            mvxHelper,
            bodyOfWaterListDataLoader,
            bodyOfWaterSearchViewModelComponent,
            locationSearchViewModel,
            mapViewModelComponent,
            iconsHelper,
            locationAuthorizationService,
            impressionTrackerViewModelComponent,
            reviewSummaryUpdater,
            detailsNavigationService)
        {
            _postState = postState;
            ViewName = "Body of Water";
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Log a Catch - Body of Water";
        }

        /// <summary>
        /// Source value handed on when a water's detail screen is opened from this list.
        /// </summary>
        protected override string WaterDetailNavigationSource => NavigationSources.NEARBY_WATERS;
        protected override string RecentlyUsedEntities => Strings.BodyOfWaterList_RecentlyUsedBodiesOfWater;

        /// <summary>
        /// Runs when an item is picked, before the picker closes, so the post already holds the
        /// water when the previous screen resumes.
        /// </summary>
        protected override void BeforeClose(FAListDataItem dataItem)
        {
            // The base step runs first, before the post and the recently used list are updated.
            base.BeforeClose(dataItem);

            // With no post in progress, nothing is written to the post, but the water is still
            // added to the recently used list below.
            if (_postState.Post != null && dataItem != null)
            {
                // Only Id and Description are filled; the location part of the value is left
                // unset. The cast of Title to string throws if the item's title holds some other
                // type.
                _postState.Post.BodyOfWater = new IdDescriptionWithLocation<string>
                {
                    Id = dataItem.Id,
                    Description = (string)dataItem.Title
                };
            }

            // Stored as a body of water with no photo, using the item's title and subtitle as they
            // are shown in the list.
            _recentlyUsedManager.Add(dataItem.Id, (string)dataItem.Title, (string)dataItem.Subtitle, null, Enums.EntityType.BodyOfWater);
        }

        protected override async Task ReportMissing()
        {
            // Opens the screen for reporting a water that is not in the list; this picker stays
            // open underneath.
            await NavigationService.Navigate<ReportMissingBodyOfWaterViewModel>();
        }
    }
}
