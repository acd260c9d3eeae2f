/*
 * Builds the item lists for a map's layers-and-filters screen: map layers, base map types,
 * community post pins, water types, other pin lists and weather layers. Each public Build method
 * makes a fresh list of item view models from the given MapDataSettings and membership checks,
 * then replaces the caller's observable collection in one SwitchToAsync call. Membership rules
 * either drop an entry (gated layers, Satellite 3D) or keep it and mark it with a crown image or
 * VIP badge. Caller callbacks are wrapped into each item's command, so taps report back the tapped
 * item or layer type.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Maps.Components;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Maps.Utils
{

    /// <summary>
    /// Uses _membershipLevelService and the layer and map-type item factories from the base class;
    /// this class declares neither.
    /// </summary>
    public class MapLayersAndFiltersViewModelItemBuilder : MapViewModelItemBuilder, IMapLayersAndFiltersViewModelItemBuilder
    {

        public MapLayersAndFiltersViewModelItemBuilder(IMembershipLevelService membershipLevelService, IPreferences preferences) : base(
            membershipLevelService, preferences) { }
        /// <summary>
        /// Layers are added in a fixed order, and that order is the display order. Each item is
        /// created before the membership check, so a gated layer is built even when AddLayersIfTrue
        /// then drops it.
        /// </summary>
        public async Task BuildLayersList(MapDataSettings mapDataSettings, Func<MapLayerType, Task> showLayerDetailsAction,
            FAObservableCollection<MapLayerItemViewModel> layers, CancellationToken cancellationToken)
        {
            var items = new List<MapLayerItemViewModel>();

            // Passing isFree as true skips the membership check, so public lands are always
            // listed.
            AddLayersIfTrue(items, CreateMapLayerItemViewModel(MapLayerType.PublicLands, mapDataSettings, showLayerDetailsAction, true, true), true);
            AddLayersIfTrue(items, CreateMapLayerItemViewModel(MapLayerType.NavionicsDepthCharts, mapDataSettings, showLayerDetailsAction, true));
            AddLayersIfTrue(items, CreateMapLayerItemViewModel(MapLayerType.WaterFlowDirection, mapDataSettings, showLayerDetailsAction, true));
            AddLayersIfTrue(items, CreateMapLayerItemViewModel(MapLayerType.ShadedRelief, mapDataSettings, showLayerDetailsAction, true));
            AddLayersIfTrue(items, CreateMapLayerItemViewModel(MapLayerType.NauticalCharts, mapDataSettings, showLayerDetailsAction, true));
            AddLayersIfTrue(items, CreateMapLayerItemViewModel(MapLayerType.Contours, mapDataSettings, showLayerDetailsAction, true));

            await layers.SwitchToAsync(items, cancellationToken);
        }

        /// <summary>
        /// At most one item is selected, the one equal to mapType. If mapType is Satellite3D but
        /// that entry is not added, no item is selected.
        /// </summary>
        public async Task BuildMapTypesList(MapType mapType, FAObservableCollection<MapTypeItemViewModel> mapTypes,
            CancellationToken cancellationToken)
        {

            var items = new List<MapTypeItemViewModel>
            {
                CreateMapTypeItemViewModel(MapType.Standard, mapType == MapType.Standard),
                CreateMapTypeItemViewModel(MapType.Hybrid, mapType == MapType.Hybrid),
                CreateMapTypeItemViewModel(MapType.Satellite, mapType == MapType.Satellite),
                CreateMapTypeItemViewModel(MapType.GEBCO, mapType == MapType.GEBCO),
                CreateMapTypeItemViewModel(MapType.USGSNationalMap, mapType == MapType.USGSNationalMap)
            };
                
            // Satellite 3D is listed, and always last, when the feature is enabled or can be
            // advertised to the user.
            if (_membershipLevelService.IsEnabled(Feature.MapTypeSatellite3D) ||
                _membershipLevelService.IsAdvertisable(MembershipDiscoveryPlacements.VipMapLayersAndPinsSatellite3D))
            {
                items.Add(CreateMapTypeItemViewModel(MapType.Satellite3D, mapType == MapType.Satellite3D));
            }
            
            await mapTypes.SwitchToAsync(items, cancellationToken);
        }

        public async Task BuildCommunityPostsList(MapDataSettings mapDataSettings, 
            bool myPostsOnly,
            Func<TagListItem, Task> selectedAction, FAObservableCollection<TagListItem> communityPosts, CancellationToken cancellationToken)
        {
            // The crown image is only set when browsing everyone's posts without the
            // ExactPostLocation feature. A single Media instance is shared by all items in that
            // case.
            var image = !myPostsOnly && !_membershipLevelService.IsEnabled(Feature.ExactPostLocation) ? new Media
            {
                MediaUri = "crown_vip"
            } : null;
            
            // One tag per entry in AllPostPins. The id is the enum name, and the selected state
            // comes from HasPin.
            var items = mapDataSettings.AllPostPins.Select(e => CreateTagItemViewModel(e.ToString(), e.Pluralize(true), 
                mapDataSettings.HasPin(e), 
                selectedAction,
                image)).ToList();

            await communityPosts.SwitchToAsync(items, cancellationToken);
        }

        public async Task BuildWaterTypesList(MapDataSettings mapDataSettings, Func<TagListItem, Task> selectedAction,
            FAObservableCollection<TagListItem> waterTypes, CancellationToken cancellationToken)
        {
            // Sorting by numeric value, with Other keyed to 10000, puts Other last. Selection is
            // inverted when the set is empty: with no water types stored, every item shows as
            // selected; with one stored type, only that item is selected.
            var items = Enum.GetValues<WaterType>().OrderBy(w => w == WaterType.Other ? 10000 : (int)w).Select(e => CreateTagItemViewModel(e.ToString(), e.GetName(),
                mapDataSettings.WaterTypes.Contains(e) || !(mapDataSettings.WaterTypes?.Any() ?? false), 
                selectedAction)).ToList();
            
            
            await waterTypes.SwitchToAsync(items, cancellationToken);
        }
        
        public async Task BuildPinList(MapDataSettings mapDataSettings, 
            Func<TagListItem, Task> selectedAction, IEnumerable<EntityType> listFrom, FAObservableCollection<TagListItem> listTo,
            Feature? feature,
            CancellationToken cancellationToken)
        {
            // A crown is shown only when a feature is given and the user lacks it. A null feature
            // means no crown.
            var image = feature != null && !_membershipLevelService.IsEnabled(feature.Value) ? new Media
            {
                MediaUri = "crown_vip"
            } : null;
            
            // Unlike the water types, a pin type counts as selected only when HasPin reports it.
            var items = listFrom.Select(e => CreateTagItemViewModel(e.ToString(), e.Pluralize(true), 
                mapDataSettings.HasPin(e),
                selectedAction, 
                image)).ToList();

            await listTo.SwitchToAsync(items, cancellationToken);
        }

        /// <summary>
        /// Not async. It returns the SwitchToAsync task directly, so the items are built
        /// synchronously before the caller awaits.
        /// </summary>
        public Task BuildWeatherLayersList(MapDataSettings mapDataSettings, WeatherLayerCategory weatherLayerCategory, Func<WeatherLayerType, Task> showWeatherLayerDetails,
            FAObservableCollection<IListItem> layers, CancellationToken cancellationToken)
        {
            
            var items = new List<IListItem>();
            
            // For All, every other category is emitted in enum order. A header comes before each
            // category except the first. For example, with categories A, B and C the list is A's
            // layers, header B, B's layers, header C, C's layers.
            if (weatherLayerCategory == WeatherLayerCategory.All)
            {
                var isFirst = true;
                foreach (var subCategory in Enum.GetValues<WeatherLayerCategory>().Where(c => c != WeatherLayerCategory.All))
                {
                    if (!isFirst)
                    {
                        items.Add(new HeaderListItem
                        {
                            Name = subCategory.GetDescription()
                        });
                    }

                    isFirst = false;
                    
                    BuildWeatherLayersListForCategory(items, subCategory, mapDataSettings, showWeatherLayerDetails);
                }
            }
            else {
                BuildWeatherLayersListForCategory(items, weatherLayerCategory, mapDataSettings, showWeatherLayerDetails);
            }
            
            return layers.SwitchToAsync(items, cancellationToken);
        }

        /// <summary>
        /// Appends one item for each WeatherLayerType in the category, in enum order, to the shared
        /// list passed in by the caller.
        /// </summary>
        private void BuildWeatherLayersListForCategory(List<IListItem> items, WeatherLayerCategory weatherLayerCategory, MapDataSettings mapDataSettings, Func<WeatherLayerType, Task> showWeatherLayerDetails)
        {
            foreach (var weatherLayerType in Enum.GetValues<WeatherLayerType>())
            {
                if (!weatherLayerType.InCategory(weatherLayerCategory)) continue;
                
                // Depends only on membership, not on the layer. The badge shows when the user
                // lacks WeatherLayers but the VIP weather placement can be advertised.
                var vipEnabled = !_membershipLevelService.IsEnabled(Feature.WeatherLayers) &&
                                 _membershipLevelService.IsAdvertisable(MembershipDiscoveryPlacements.VipMapWeatherLayers);
            
                // Animated layers get both the "Animated" tag text and a play icon. Other layers
                // get neither. The details command passes this loop's layer type to the callback.
                items.Add(new WeatherLayerItemViewModel
                {
                    Id = weatherLayerType,
                    Title = weatherLayerType.GetName(),
                    ShowVipBadge = vipEnabled,
                    Image = new Media
                    {
                        MediaUri = weatherLayerType.GetImage(),
                    },
                    Subtitle = weatherLayerType.GetShortDescription(),
                    IsSelected = mapDataSettings.HasWeatherLayer(weatherLayerType),
                    TagText = weatherLayerType.IsAnimated() ? "Animated" : null,
                    TagImage = weatherLayerType.IsAnimated() ? new Media()
                    {
                        MediaUri = "play_icon"
                    } : null,
                    ShowDetailsCommand = 
                        new FAMvxAsyncCommand(() => showWeatherLayerDetails?.Invoke(weatherLayerType)!)
                });
            }
        }

        /// <summary>
        /// A null isSelected is shown as unselected.
        /// </summary>
        private TagListItem CreateTagItemViewModel(string id, string description, bool? isSelected, 
            Func<TagListItem, Task> selectedAction, Media? image = null){

            // Declaring item before assigning it lets the command's lambda capture the variable,
            // so the callback receives the finished item itself. The true argument allows the
            // command to run again while an earlier run is still in progress.
            TagListItem? item = null;
            
            item = new TagListItem
                {
                    Id = id,
                    Name = description,
                    Image = image,
                    Selected = isSelected ?? false,
                    SelectCommand = new MvxAsyncCommand(() => selectedAction?.Invoke(item)!, null, true)
                };
            
            return item;
        }

        /// <summary>
        /// Keeps a layer when it is free, its feature is enabled, or its discovery placement can be
        /// advertised. Otherwise the already-built item is discarded.
        /// </summary>
        void AddLayersIfTrue(List<MapLayerItemViewModel> layers, MapLayerItemViewModel mapLayerItemViewModel, bool isFree = false)
        {
            if (isFree || _membershipLevelService.IsEnabled(mapLayerItemViewModel.Id.GetFeature()) ||
                _membershipLevelService.IsAdvertisable(mapLayerItemViewModel.Id.GetMapLayersAndPinsMembershipDiscoveryPlacement()))
            {
                layers.Add(mapLayerItemViewModel);
            }
        }
        
    }

}
