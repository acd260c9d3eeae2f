/*
 * Map tile list item typed by WeatherLayerType, adding only a settable IsAnimated flag.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public class WeatherLayerItemViewModel : MapTilesItemViewModel<WeatherLayerType>, IListItem
{
    public bool IsAnimated { get; set; }
}
