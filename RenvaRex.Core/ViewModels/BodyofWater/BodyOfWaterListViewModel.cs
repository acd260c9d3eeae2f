/*
 * Turns the shared body-of-water list into the nearby-waters screen. The constructor sets the
 * screen's display and tracking names. The overrides supply a navigation source and a
 * recently-used label, and direct the report-missing action to its own page. When an item closes,
 * it is recorded as recently used. Every list item, whether newly built or refreshed from an
 * entity, gets the same generic body-of-water icon as its primary image.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.BodyofWater.Components;
using RenvaRex.Core.ViewModels.BodyofWater.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Maps.Utils;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;

namespace RenvaRex.Core.ViewModels.BodyofWater
{
	public class BodyOfWaterListViewModel : BaseBodyOfWaterListViewModel
    {
		/// <summary>
		/// Every dependency goes unchanged to the base class; this constructor only sets screen
		/// identity and enables screen-view tracking.
		/// </summary>
		public BodyOfWaterListViewModel
            (ICoreServices coreServices,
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
            IDetailsNavigationService detailsNavigationService)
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
            ViewName = Strings.NearbyBodiesOfWater;
            // Unlike ViewName, which comes from localized resources, the screen-tracking name is a
            // fixed literal, so analytics reports stay the same in every language.
            ViewNameForScreenTracking = "Waters - Nearby";
            ShouldTrackScreenView = true;
		}

        protected override string WaterDetailNavigationSource => NavigationSources.NEARBY_WATERS;
        protected override string RecentlyUsedEntities => Strings.BodyOfWaterList_RecentlyUsedBodiesOfWater;

        /// <summary>
        /// The base close handling runs first. The item is then added to the recently-used list as
        /// a body of water, with no image.
        /// </summary>
        protected override void BeforeClose(FAListDataItem dataItem)
        {
            base.BeforeClose(dataItem);
            // Title and Subtitle are cast directly to string. A null passes through, but any other
            // non-string value would throw InvalidCastException.
            _recentlyUsedManager.Add(dataItem.Id, (string)dataItem.Title, (string)dataItem.Subtitle, null, EntityType.BodyOfWater);
        }

        protected override async Task ReportMissing()
        {
            await NavigationService.Navigate<ReportMissingBodyOfWaterViewModel>();
        }

        /// <summary>
        /// This and UpdateDataItemFromEntity both end with UpdatePrimaryImage, so a refreshed item
        /// shows the same icon as a newly built one.
        /// </summary>
        protected override FAListDataItem BuildDataItemFromEntity(BodyOfWaterSummaryModel entity)
        {
            FAListDataItem item = base.BuildDataItemFromEntity(entity);
            UpdatePrimaryImage(item);
            return item;
        }

        protected override void UpdateDataItemFromEntity(FAListDataItem item, BodyOfWaterSummaryModel entity)
        {
            base.UpdateDataItemFromEntity(item, entity);
            UpdatePrimaryImage(item);
        }

        private void UpdatePrimaryImage(FAListDataItem item)
        {
            // The image is the same listing icon for every body of water, not a picture of the
            // specific entity. AspectFit with a fixed square keeps the icon's proportions inside a
            // uniform slot.
            item.PrimaryImage = new FAListDataItemImage
            {
                Image = new Media { MediaUri = _iconsHelper.GetListingImageName(EntityType.BodyOfWater) },
                Aspect = Aspect.AspectFit,
                ImageStyle = ImageStyle.FixedSquare,
            };

            // The existing components are copied into a new list, PrimaryImage is appended, and
            // the result is assigned back, so the original collection object is never changed in
            // place.
            var components = new List<FAListItemComponent>(item.Components);
            components.Add(FAListItemComponent.PrimaryImage);
            item.Components = components;
        }
	}
}
