/*
 * Declares the factory methods that the map builders share by extending this interface; they
 * create single map type and map layer items.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IMapViewModelItemBuilder
{
    MapTypeItemViewModel CreateMapTypeItemViewModel(MapType mapType, bool? isSelected = null);
    MapLayerItemViewModel CreateMapLayerItemViewModel(MapLayerType layer, MapDataSettings mapDataSettings, Func<MapLayerType, Task> showLayerDetailsAction, bool isSelectable, bool isFree = false);
}
