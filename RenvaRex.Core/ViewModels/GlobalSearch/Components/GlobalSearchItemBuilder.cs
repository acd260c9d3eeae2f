/*
 * Turns search data (recent searches, nearby locations, raw coordinates and search results) into
 * list item view models for the global search list. Each public Build method creates a view model,
 * copies the identity fields and wires optional commands from an actions bag. It then fills in the
 * photo, subtitle and tags. BuildSearchItem picks a per-type helper by entity type, and every
 * per-type helper calls BuildTag1 to set the first tag from the entity type. The injected helpers
 * supply icon names, static map image URLs, distance and location subtitles and gauge readings,
 * and the builder keeps no mutable state of its own.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.ItemViewModelBuilders;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.GlobalSearch.Data;
using RenvaRex.Core.ViewModels.Maps.Utils;
using MvvmCross.Commands;
using System.Linq;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Components
{
    /// <summary>
    /// Stateless apart from its injected dependencies, so one instance can build any number of
    /// items.
    /// </summary>
    public class GlobalSearchItemBuilder : IGlobalSearchItemBuilder
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards.
        /// </summary>
        private readonly IPreferences _preferences;
        private readonly IItemViewModelBuilderHelper _itemViewModelBuilderHelper;
        private readonly IMapIconsHelper _mapIconsHelper;
        private readonly IStaticMapImageUrlBuilder _staticMapImageUrlBuilder;
        private readonly IGaugeLazyDataBuilder _gaugeLazyDataBuilder;

        /// <summary>
        /// Stores the dependencies without null checks, so a missing one shows up only when a build
        /// method first uses it.
        /// </summary>
        public GlobalSearchItemBuilder(IPreferences preferences, 
            IItemViewModelBuilderHelper itemViewModelBuilderHelper,
            IMapIconsHelper mapIconsHelper,
            IStaticMapImageUrlBuilder staticMapImageUrlBuilder,
            IGaugeLazyDataBuilder gaugeLazyDataBuilder)
        {
            _preferences = preferences;
            _itemViewModelBuilderHelper = itemViewModelBuilderHelper;
            _mapIconsHelper = mapIconsHelper;
            _staticMapImageUrlBuilder = staticMapImageUrlBuilder;
            _gaugeLazyDataBuilder = gaugeLazyDataBuilder;
        }

        /// <summary>
        /// The null-conditional makes the switch operand nullable, so a null item takes the discard
        /// arm just like an unknown RecentType. The caller then gets null instead of an exception.
        /// </summary>
        public IListItem BuildRecentItem(RecentlyUsedSearch<MapSearchModel> item, RecentActionsBag actionBag)
        {
            return item?.Type switch
            {
                RecentType.SearchTerm => BuildRecentItemTerm(item, item.SearchTerm, actionBag),
                RecentType.Result => BuildRecentItemResult(item, item.Result, actionBag),
                _ => null
            };
        }

        private IListItem BuildRecentItemTerm(RecentlyUsedSearch<MapSearchModel> item, string term, RecentActionsBag actionBag)
        {
            // Id and Name are both the raw term, so two recent entries with the same term get the
            // same Id. The fixed history icon sets them apart from result entries.
            var itemViewModel = new GlobalSearchRecentTermListItemViewModel()
            {
                Id = term,
                SourceItem = item,
                Name = term,
                TypeMedia = new Media { MediaUri = "icon_history" },
            };

            // Each lambda captures the view model being built and passes it to the handler, so the
            // handler gets the list item rather than the recent entry. When the bag or the
            // delegate is null, the command stays null and no action is wired.
            itemViewModel.AccessoryCommand = actionBag?.RemoveAction != null ? new MvxAsyncCommand(() => actionBag.RemoveAction(itemViewModel)) : null;
            itemViewModel.ItemSelectedCommand = actionBag?.SelectedAction != null ? new MvxAsyncCommand(() => actionBag.SelectedAction(itemViewModel)) : null;

            return itemViewModel;
        }

        /// <summary>
        /// Reads model without a null check, so callers must pass a non-null item.Result whenever
        /// Type is Result.
        /// </summary>
        private IListItem BuildRecentItemResult(
            RecentlyUsedSearch<MapSearchModel> item, 
            MapSearchModel model, 
            RecentActionsBag actionBag)
        {
            // TypeMedia uses the same icon lookup as BuildTag1, so a recent result shows the same
            // icon as its live search counterpart.
            var itemViewModel = new GlobalSearchRecentResultListItemViewModel()
            {
                Id = model.Id,
                Type = model.Type,
                TypeMedia = new Media 
                { 
                    MediaUri = _mapIconsHelper.GetListingImageName(model.Type) 
                },
                SourceItem = item,
                Name = model.Name,
                Subtitle = _itemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo)
            };

            itemViewModel.AccessoryCommand = actionBag?.RemoveAction != null ? new MvxAsyncCommand(() => actionBag.RemoveAction(itemViewModel)) : null;
            itemViewModel.ItemSelectedCommand = actionBag?.SelectedAction != null ? new MvxAsyncCommand(() => actionBag.SelectedAction(itemViewModel)) : null;

            return itemViewModel;
        }

        /// <summary>
        /// Dereferences item directly, so the location must be non-null. Nearby items always get a
        /// static map image and a distance and location subtitle.
        /// </summary>
        public IListItem BuildNearbyItem(Location item, SearchActionsBag actionBag)
        {
            var itemViewModel = new GlobalSearchListItemViewModel()
            {
                Id = item.Id,
                Name = item.Name,
                Type = item.Type,
                SourceItem = item,
                Photo = _staticMapImageUrlBuilder.Build(item),
                Subtitle = _itemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(item.Distance, item.LocationInfo)
            };

            itemViewModel.ShowDetailsCommand = actionBag?.ShowDetailsAction != null ? new MvxAsyncCommand(() => actionBag.ShowDetailsAction(itemViewModel)) : null;
            itemViewModel.ItemSelectedCommand = actionBag?.SelectedAction != null ? new MvxAsyncCommand(() => actionBag.SelectedAction(itemViewModel)) : null;

            // Runs after the commands are wired, and it only sets Tag1 fields, so the order does
            // not affect the commands.
            BuildTag1(itemViewModel, item);

            return itemViewModel;
        }

        public IListItem BuildCoordinateItem(Coordinate coordinate, double distance, SearchActionsBag actionBag)
        {
            // Wraps a bare coordinate in a synthetic MapSearchModel so it can flow through the
            // same selection handler as real results.
            var location = new LocationInfo(coordinate);
            var item = new MapSearchModel
            {
                Id = $"{coordinate.Latitude}+{coordinate.Longitude}",
                Title = _itemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(null, location),
                LocationInfo = location,
                Distance = (float)distance,
                Type = EntityType.Coordinate
            };

            // A coordinate gets no map photo and no show-details command; only selection is wired.
            var itemViewModel = new GlobalSearchListItemViewModel()
            {
                Id = item.Id,
                Name = item.Name,
                Type = item.Type,
                SourceItem = item,
                Photo = null,
                Subtitle = _itemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(item.Distance, null)
            };

            itemViewModel.ItemSelectedCommand = actionBag?.SelectedAction != null ? new MvxAsyncCommand(() => actionBag.SelectedAction(itemViewModel)) : null;

            BuildTag1(itemViewModel, item);

            return itemViewModel;
        }

        public IListItem BuildSearchItem(MapSearchModel item, SearchActionsBag actionBag)
        {
            // Common fields and both commands are set before the type switch, so every result is
            // selectable even when its type falls to default.
            var itemViewModel = new GlobalSearchListItemViewModel()
            {
                Id = item.Id,
                Name = item.Name,
                Type = item.Type,
                SourceItem = item
            };

            itemViewModel.ShowDetailsCommand = actionBag?.ShowDetailsAction != null ? new MvxAsyncCommand(() => actionBag.ShowDetailsAction(itemViewModel)) : null;
            itemViewModel.ItemSelectedCommand = actionBag?.SelectedAction != null ? new MvxAsyncCommand(() => actionBag.SelectedAction(itemViewModel)) : null;

            // Cases are tested from top to bottom, so a type that passes IsPost() is handled as a
            // post even if a later guard would also match it. A type that matches no case keeps
            // only the common fields and gets no Tag1.
            switch (item?.Type)
            {
                case EntityType st when st.IsPost():
                    BuildFromPost(item, itemViewModel);
                    break;
                case EntityType.FishSpecies:
                    BuildFromSpecies(item, itemViewModel);
                    break;
                case EntityType.User:
                    BuildFromAngler(item, itemViewModel);
                    break;
                case EntityType.BodyOfWater:
                    BuildFromBodyOfWater(item, itemViewModel);
                    break;
                case EntityType.Buoy:
                    BuildFromBuoy(item, itemViewModel);
                    break;
                case EntityType.Gauge:
                    BuildFromGauge(item, itemViewModel);
                    break;
                case EntityType.Place:
                    BuildFromPlace(item, itemViewModel);
                    break;
                case EntityType st when st.IsWaypoint():
                    BuildFromWaypoint(item, itemViewModel);
                    break;
                case EntityType st when st.IsAccessPoint():
                    BuildFromAccessPoint(item, itemViewModel);
                    break;
                case EntityType st when st.IsUnderWaterStructure():
                    BuildFromUnderwaterStructure(item, itemViewModel);
                    break;
                default:
                    break;
            }

            return itemViewModel;
        }

        private void BuildFromSpecies(MapSearchModel model, GlobalSearchListItemViewModel itemViewModel)
        {
            // Species use the model's own photo rather than a static map image.
            itemViewModel.Photo = model.Photo;
            BuildTag1(itemViewModel, model);
        }

        private void BuildFromAngler(MapSearchModel model, GlobalSearchListItemViewModel itemViewModel)
        {
            BuildTag1(itemViewModel, model);
        }

        private void BuildFromPost(MapSearchModel model, GlobalSearchListItemViewModel itemViewModel)
        {
            BuildTag1(itemViewModel, model);
        }

        private void BuildFromWaypoint(MapSearchModel model, GlobalSearchListItemViewModel itemViewModel)
        {
            // A waypoint shows a map image and a distance and location subtitle, then uses Tag2
            // for fish species and Tag3 for depth.
            itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
            itemViewModel.Subtitle = _itemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo);

            // Count() yields null when FishSpecies is null; the HasValue check then skips the
            // plural branch.
            var fishSpeciesCount = model.FishSpecies?.Count();
            if (fishSpeciesCount.HasValue && fishSpeciesCount > 1)
            {
                // For example, three species give "3 Fish Species". A single species falls through
                // to the else branch and shows its own Description. An empty or null list leaves
                // Tag2 unset.
                itemViewModel.Tag2Text = $"{fishSpeciesCount} Fish Species";
                itemViewModel.Tag2Photo = new Media { MediaUri = "fishes_white_and_black" };
            }
            else
            {
                var fish = model.FishSpecies?.FirstOrDefault();
                if (fish != null)
                {
                    itemViewModel.Tag2Text = fish.Description;
                    itemViewModel.Tag2Photo = new Media { MediaUri = "fishes_white_and_black" };
                }
            }

            // Depth is shown exactly as the model's string and only when it is non-empty.
            if (!string.IsNullOrEmpty(model.Depth))
            {
                itemViewModel.Tag3Text = model.Depth;
                itemViewModel.Tag3Photo = new Media { MediaUri = "water_depth" };
            }

            BuildTag1(itemViewModel, model);
        }

        private void BuildFromPlace(MapSearchModel model, GlobalSearchListItemViewModel itemViewModel)
        {
            itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
            itemViewModel.Subtitle = _itemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo);
            BuildTag1(itemViewModel, model);
        }

        private void BuildFromBodyOfWater(MapSearchModel model, GlobalSearchListItemViewModel itemViewModel)
        {
            itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
            itemViewModel.Subtitle = _itemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo);
            BuildTag1(itemViewModel, model);

            // Only Tag2Text is set here, from the helper's formatted catch count. Tag2Photo keeps
            // whatever value it had.
            if (model.CatchesCount != null)
            {
                itemViewModel.Tag2Text = _itemViewModelBuilderHelper.GetCatchesCount(model.CatchesCount);
            }

            // Runs after Tag1 and Tag2 are set, and it touches only the rating fields.
            BuildReviewFromReviewSummary(itemViewModel, model.ReviewSummary);
        }

        private void BuildFromGauge(MapSearchModel model, GlobalSearchListItemViewModel itemViewModel)
        {
            itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
            // The trailing true is also passed for buoys, access points and underwater structures,
            // but not for waypoints, places or bodies of water.
            itemViewModel.Subtitle = _itemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo, true);
            BuildTag1(itemViewModel, model);

            // Gauge readings are fetched synchronously by the model Id while the item is being
            // built. The result is used without a null check.
            var levels = _gaugeLazyDataBuilder.BuildLevels(model.Id);

            // All three gauge tags get their icon every time, even if the matching reading text is
            // null or empty.
            itemViewModel.Tag2Photo = new Media { MediaUri = "icon_gauge_water_level" };
            itemViewModel.Tag2Text = levels.WaterLevel;

            itemViewModel.Tag3Photo = new Media { MediaUri = "icon_gauge_water_flow" };
            itemViewModel.Tag3Text = levels.WaterFlow;

            itemViewModel.Tag4Photo = new Media { MediaUri = "icon_gauge_temperature" };
            itemViewModel.Tag4Text = levels.Temperature;
        }

        private void BuildFromBuoy(MapSearchModel model, GlobalSearchListItemViewModel itemViewModel)
        {
            itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
            itemViewModel.Subtitle = _itemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo, true);
            BuildTag1(itemViewModel, model);
        }

        private void BuildFromAccessPoint(MapSearchModel model, GlobalSearchListItemViewModel itemViewModel)
        {
            itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
            itemViewModel.Subtitle = _itemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo, true);
            BuildTag1(itemViewModel, model);
            
            BuildReviewFromReviewSummary(itemViewModel, model.ReviewSummary);  
        }

        private void BuildFromUnderwaterStructure(MapSearchModel model, GlobalSearchListItemViewModel itemViewModel)
        {
            itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
            itemViewModel.Subtitle = _itemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo, true);
            
            if (!string.IsNullOrEmpty(model.Depth))
            {
                // As with waypoints, depth goes into Tag3 and is skipped when empty.
                itemViewModel.Tag3Text = model.Depth;
                itemViewModel.Tag3Photo = new Media { MediaUri = "water_depth" };
            }

            BuildTag1(itemViewModel, model);

            BuildReviewFromReviewSummary(itemViewModel, model.ReviewSummary);
        }

        /// <summary>
        /// Turns a numeric timestamp into a time-since string, formatted according to the date
        /// format Id in the user's preferences.
        /// </summary>
        private string GetDateString(long dateTime) => dateTime.TimeSinceDateTime(_preferences.UserPreferences.DateFormat.Id);

        /// <summary>
        /// Sets the rating only when a summary exists with at least one rating; otherwise Rating
        /// and RatingCount keep their previous values. "N1" gives one decimal place in the current
        /// culture, for example 4.567 becomes "4.6".
        /// </summary>
        public void BuildReviewFromReviewSummary(GlobalSearchListItemViewModel itemViewModel, Models.Reviews.ReviewSummary reviewSummary)
        {
            if (reviewSummary != null && reviewSummary.RatingCount > 0)
            {
                itemViewModel.Rating = reviewSummary.Average.ToString("N1");
                itemViewModel.RatingCount = reviewSummary.RatingCount.ToString();
            }
        }

        /// <summary>
        /// Takes the IIdentifiableEntityType interface, so both MapSearchModel and Location items
        /// can share it. The tag text is the singularized entity type, and the icon comes from the
        /// same lookup used for recent results.
        /// </summary>
        private void BuildTag1(GlobalSearchListItemViewModel itemViewModel, IIdentifiableEntityType model)
        {
            itemViewModel.Tag1Text = model.Type.Singularize(true);
            itemViewModel.Tag1Photo = new Media { MediaUri = _mapIconsHelper.GetListingImageName(model.Type) };
        }
    }
}
