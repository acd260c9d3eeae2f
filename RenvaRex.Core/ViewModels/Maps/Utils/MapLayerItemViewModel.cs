using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

/// <summary>
/// Map layer option in the map tiles list.
/// </summary>
public class MapLayerItemViewModel : MapTilesItemViewModel<MapLayerType>, IListItem
{
}
