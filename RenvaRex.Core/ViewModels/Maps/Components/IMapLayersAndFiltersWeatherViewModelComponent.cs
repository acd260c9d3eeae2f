/*
 * Weather layer section of the map layers and filters screen. It exposes layer items and category
 * tags as settable observable collections, the selected WeatherLayerCategory with its text, and a
 * VIP card's title, description and visibility with a click command. Initialize takes map
 * settings, an optional context EntityType, the starting category and a token.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Maps.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IMapLayersAndFiltersWeatherViewModelComponent
{
    string VipCardTitleWeatherLayers { get; }
    string VipCardDescriptionWeatherLayers { get; }
    bool ShowVipCardWeatherLayers { get; }
    string SelectedCategoryText { get; }
    WeatherLayerCategory SelectedCategory { get; }
        
    FAObservableCollection<IListItem> Layers { get; set; }
    FAObservableCollection<TagListItem> Categories { get; set; }
        
    IMvxCommand<WeatherLayerItemViewModel> LayerClickCommand { get; }
    MvxAsyncCommand WeatherLayersVipCardClickCommand { get; }
        
    Task Initialize(MapDataSettings mapDataSettings, EntityType? contextEntityType, WeatherLayerCategory selectedWeatherLayerCategory, CancellationToken cancellationToken);
    void ViewDestroy();
}
