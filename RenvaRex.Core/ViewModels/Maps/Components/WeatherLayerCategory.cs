/*
 * Weather layer categories; only WeatherRadar carries a Description attribute.
 */
using System.ComponentModel;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public enum WeatherLayerCategory
{
    All,
    [Description("Weather Radar")] WeatherRadar,
    Conditions,
    Marine
}
