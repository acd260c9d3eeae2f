/*
 * Declares the builder for a map mode detail screen, extending the shared map item builder. Only
 * the fish species list is built asynchronously into an observable collection. The other methods
 * are synchronous and write into a List owned by the caller, reading from the MapMode they
 * receive. The base map and layers target is typed as IListItem, so one list can hold items of
 * different kinds.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Maps.Data;
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IMapModeDetailViewModelItemBuilder : IMapViewModelItemBuilder
{
    Task BuildFishSpeciesItemsList(MapMode mapMode, bool isExpanded, int maxFishSpecies, FAObservableCollection<TagListItem> fishSpecies, CancellationToken cancellationToken);
    void BuildBaseMapAndLayersList(MapMode mapMode, Func<MapLayerType, Task> showLayerDetailsAction, Func<WeatherLayerType, Task> showWeatherLayerDetails, List<IListItem> targetList);
    void BuildQuickItemsList(MapMode mapMode, List<MapQuickActionListItem> targetList);
    void BuildAccessPointsItemsList(MapMode mapMode, List<TagListItem> targetList);
    void BuildUnderWaterStructuresList(MapMode mapMode, List<TagListItem> targetList);
    void BuildWaterStationsList(MapMode mapMode, List<TagListItem> targetList);
    void BuildWaypointsList(MapMode mapMode, List<TagListItem> targetList);
    void BuildWaterTypesList(MapMode mapMode, List<TagListItem> targetList);
}
