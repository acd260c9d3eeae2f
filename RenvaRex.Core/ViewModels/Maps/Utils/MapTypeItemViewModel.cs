using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

/// <summary>
/// Base map type option in the map tiles list.
/// </summary>
public class MapTypeItemViewModel : MapTilesItemViewModel<MapType>, IListItem
{
}
