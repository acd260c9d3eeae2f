/*
 * Declares the builder for a map layers and filters screen, adding list-building operations to the
 * shared map item builder it extends. Each Build method writes into an FAObservableCollection and
 * takes a CancellationToken. Because the caller supplies that collection, the caller owns and
 * binds it while the builder fills it. Selection and detail callbacks are passed as Func delegates
 * that return Task, so items can start asynchronous view-model work.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.Groups.Utils;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IMapLayersAndFiltersViewModelItemBuilder : IMapViewModelItemBuilder
{
    Task BuildLayersList(
        MapDataSettings mapDataSettings, 
        Func<MapLayerType, Task> showLayerDetailsAction, 
        FAObservableCollection<MapLayerItemViewModel> layers, 
        CancellationToken cancellationToken);
    Task BuildMapTypesList(
        MapType mapType, 
        FAObservableCollection<MapTypeItemViewModel> mapTypes, 
        CancellationToken cancellationToken);
    Task BuildCommunityPostsList(
        MapDataSettings mapDataSettings, bool myPostsOnly, 
        Func<TagListItem, Task> selectedAction, 
        FAObservableCollection<TagListItem> communityPosts, CancellationToken cancellationToken);
    Task BuildWaterTypesList(
        MapDataSettings mapDataSettings, 
        Func<TagListItem, Task> selectedAction, 
        FAObservableCollection<TagListItem> waterTypes, 
        CancellationToken cancellationToken);
    /// <summary>
    /// The feature parameter is declared as a nullable Feature, so null is an accepted argument.
    /// listFrom supplies the entity types and listTo receives the built items.
    /// </summary>
    Task BuildPinList(
        MapDataSettings mapDataSettings, 
        Func<TagListItem, Task> selectedAction, 
        IEnumerable<Enums.EntityType> listFrom, 
        FAObservableCollection<TagListItem> listTo, 
        Feature? feature, 
        CancellationToken cancellationToken);
    Task BuildWeatherLayersList(
        MapDataSettings mapDataSettings, 
        Components.WeatherLayerCategory weatherLayerCategory, 
        Func<WeatherLayerType, Task> showWeatherLayerDetails, 
        FAObservableCollection<Lists.Items.Common.IListItem> layers, CancellationToken cancellationToken);
}
