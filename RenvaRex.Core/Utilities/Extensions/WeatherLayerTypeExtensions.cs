/*
 * Describes each weather map layer: the filter categories it falls under, its display name, a
 * short description, an image resource name, whether it animates, and the time window its frames
 * cover. Every method is a switch or a fixed array keyed by enum member, so a new layer needs a
 * branch in each of them. Unlisted members fall back to their member name for text, an empty image
 * name, not animated, the default time window, and no category except All. InCategory combines the
 * three private membership checks, which between them hold the 25 named layers with none repeated.
 */
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Maps.Components;

namespace RenvaRex.Core.Utilities.Extensions;
public static class WeatherLayerTypeExtensions
{
    /// <summary>
    /// The switch is on the category, not the layer: All accepts every layer, unlisted ones
    /// included, and each specific category defers to one private check. Each named layer sits in
    /// exactly one check, so it appears under All and one other category; an unknown category value
    /// always returns false.
    /// </summary>
    public static bool InCategory(this WeatherLayerType weatherLayerType, WeatherLayerCategory category) => category switch
    {
        WeatherLayerCategory.All => true,
        WeatherLayerCategory.WeatherRadar => IsRadarAndSatellite(weatherLayerType),
        WeatherLayerCategory.Conditions => IsConditions(weatherLayerType),
        WeatherLayerCategory.Marine => IsMaritime(weatherLayerType),
        _ => false
    };

    /// <summary>
    /// Labels don't always match member names: AirPressure reads "Surface Pressure" and
    /// SurfaceTemperatures reads the singular "Surface Temperature".
    /// </summary>
    public static string GetName(this WeatherLayerType weatherLayerType)
    {
        return weatherLayerType switch
        {
            WeatherLayerType.Radar => "Radar",
            WeatherLayerType.Lightning => "Lightning",
            WeatherLayerType.Rain => "Rain",
            WeatherLayerType.SnowDepth => "Snow Depth",
            WeatherLayerType.AirPressure => "Surface Pressure",
            WeatherLayerType.SurfaceTemperatures => "Surface Temperature",
            WeatherLayerType.DewPoint => "Dew Point",
            WeatherLayerType.Humidity => "Humidity",
            WeatherLayerType.WindDirection => "Wind Direction",
            WeatherLayerType.WindSpeed => "Wind Speed",
            WeatherLayerType.WindGusts => "Wind Gusts",
            WeatherLayerType.WindChill => "Wind Chill",
            WeatherLayerType.Visibility => "Visibility",
            WeatherLayerType.SatelliteVisible => "Satellite Visible",
            WeatherLayerType.CloudCoverage => "Cloud Coverage",
            WeatherLayerType.UVIndex => "UV Index",
            WeatherLayerType.SeaSurfaceTemperature => "Sea Surface Temperature",
            WeatherLayerType.OceanCurrentsDirection => "Ocean Currents Direction",
            WeatherLayerType.OceanCurrentsSpeed => "Ocean Currents Speed",
            WeatherLayerType.WaveDirection => "Wave Direction",
            WeatherLayerType.WaveHeight => "Wave Height",
            WeatherLayerType.WavePeriods => "Wave Periods",
            WeatherLayerType.SwellDirection => "Swell Direction",
            WeatherLayerType.SwellHeight => "Swell Height",
            WeatherLayerType.SwellPeriods => "Swell Periods",
            _ => weatherLayerType.ToString()
        };
    }

    /// <summary>
    /// WindDirection and OceanCurrentsDirection describe both speed and direction, while their
    /// Speed counterparts describe speed only. Unlisted members return their member name, not a
    /// description.
    /// </summary>
    public static string GetShortDescription(this WeatherLayerType weatherLayerType)
    {
        return weatherLayerType switch
        {
            WeatherLayerType.Radar => "Precipitation areas, intensity, and type (rain, mix, snow)",
            WeatherLayerType.Lightning => "Lightning flashes (cloud-to-ground and intracloud)",
            WeatherLayerType.Rain => "Hourly precipitation amounts",
            WeatherLayerType.SnowDepth => "Snow depth on the ground",
            WeatherLayerType.AirPressure => "Mean sea level pressure (MSLP)",
            WeatherLayerType.SurfaceTemperatures => "Surface temperatures",
            WeatherLayerType.DewPoint => "Dew point temperature",
            WeatherLayerType.Humidity => "Relative humidity",
            WeatherLayerType.WindDirection => "Surface wind speeds and direction",
            WeatherLayerType.WindSpeed => "Surface wind speeds",
            WeatherLayerType.WindGusts => "Surface wind gusts",
            WeatherLayerType.WindChill => "Wind chill at or below 40°F (4.44°C)",
            WeatherLayerType.Visibility => "Visibility as a distance",
            WeatherLayerType.SatelliteVisible => "Visible satellite imagery",
            WeatherLayerType.CloudCoverage => "Cloud cover as a percentage",
            WeatherLayerType.UVIndex => "Ultraviolet index (UVI)",
            WeatherLayerType.SeaSurfaceTemperature => "Ocean surface temperature",
            WeatherLayerType.OceanCurrentsDirection => "Ocean current speeds and direction",
            WeatherLayerType.OceanCurrentsSpeed => "Ocean current speeds",
            WeatherLayerType.WaveDirection => "Direction of ocean wave movement",
            WeatherLayerType.WaveHeight => "Difference between wave crest and trough elevations",
            WeatherLayerType.WavePeriods => "Time between wave crests",
            WeatherLayerType.SwellDirection => "Direction of primary ocean swell movement",
            WeatherLayerType.SwellHeight => "Difference between swell crest and trough elevations",
            WeatherLayerType.SwellPeriods => "Time between successive swell crests",
            _ => weatherLayerType.ToString()
        };
    }

    /// <summary>
    /// SeaSurfaceTemperature's name carries an extra "weather_" segment the other entries lack.
    /// Unlisted members return an empty string rather than a fallback image name.
    /// </summary>
    public static string GetImage(this WeatherLayerType weatherLayerType)
    {
        return weatherLayerType switch
        {
            WeatherLayerType.Radar => "layer_radar_placeholder",
            WeatherLayerType.Lightning => "layer_lightning_placeholder",
            WeatherLayerType.Rain => "layer_rain_placeholder",
            WeatherLayerType.SnowDepth => "layer_snow_depth_placeholder",
            WeatherLayerType.AirPressure => "layer_air_pressure_placeholder",
            WeatherLayerType.SurfaceTemperatures => "layer_surface_temperatures_placeholder",
            WeatherLayerType.DewPoint => "layer_dew_point_placeholder",
            WeatherLayerType.Humidity => "layer_humidity_placeholder",
            WeatherLayerType.WindDirection => "layer_wind_direction_placeholder",
            WeatherLayerType.WindSpeed => "layer_wind_speed_placeholder",
            WeatherLayerType.WindGusts => "layer_wind_gusts_placeholder",
            WeatherLayerType.WindChill => "layer_wind_chill_placeholder",
            WeatherLayerType.Visibility => "layer_visibility_placeholder",
            WeatherLayerType.SatelliteVisible => "layer_satellite_visible_placeholder",
            WeatherLayerType.CloudCoverage => "layer_cloud_coverage_placeholder",
            WeatherLayerType.UVIndex => "layer_uv_index_placeholder",
            WeatherLayerType.SeaSurfaceTemperature => "layer_weather_sea_surface_temperature_placeholder",
            WeatherLayerType.OceanCurrentsDirection => "layer_ocean_currents_direction_placeholder",
            WeatherLayerType.OceanCurrentsSpeed => "layer_ocean_currents_speed_placeholder",
            WeatherLayerType.WaveDirection => "layer_wave_direction_placeholder",
            WeatherLayerType.WaveHeight => "layer_wave_height_placeholder",
            WeatherLayerType.WavePeriods => "layer_wave_periods_placeholder",
            WeatherLayerType.SwellDirection => "layer_swell_direction_placeholder",
            WeatherLayerType.SwellHeight => "layer_swell_height_placeholder",
            WeatherLayerType.SwellPeriods => "layer_swell_periods_placeholder",
            _ => ""
        };
    }

    /// <summary>
    /// Among the 25 named layers, only Lightning, Visibility and SatelliteVisible return false; the
    /// other 22 return true, and unlisted members return false.
    /// </summary>
    public static bool IsAnimated(this WeatherLayerType weatherLayerType)
    {
        return weatherLayerType switch
        {
            WeatherLayerType.Radar => true,
            WeatherLayerType.Lightning => false,
            WeatherLayerType.Rain => true,
            WeatherLayerType.SnowDepth => true,
            WeatherLayerType.AirPressure => true,
            WeatherLayerType.SurfaceTemperatures => true,
            WeatherLayerType.DewPoint => true,
            WeatherLayerType.Humidity => true,
            WeatherLayerType.WindDirection => true,
            WeatherLayerType.WindSpeed => true,
            WeatherLayerType.WindGusts => true,
            WeatherLayerType.WindChill => true,
            WeatherLayerType.Visibility => false,
            WeatherLayerType.SatelliteVisible => false,
            WeatherLayerType.CloudCoverage => true,
            WeatherLayerType.UVIndex => true,
            WeatherLayerType.SeaSurfaceTemperature => true,
            WeatherLayerType.OceanCurrentsDirection => true,
            WeatherLayerType.OceanCurrentsSpeed => true,
            WeatherLayerType.WaveDirection => true,
            WeatherLayerType.WaveHeight => true,
            WeatherLayerType.WavePeriods => true,
            WeatherLayerType.SwellDirection => true,
            WeatherLayerType.SwellHeight => true,
            WeatherLayerType.SwellPeriods => true,
            _ => false
        };
    }

    /// <summary>
    /// Membership test behind the Marine category, covering the nine sea-surface, current, wave and
    /// swell layers.
    /// </summary>
    private static bool IsMaritime(WeatherLayerType weatherLayerType)
    {
        // A new array is built on every call and scanned item by item.
        var maritimeLayers = new[]
        {
            WeatherLayerType.SeaSurfaceTemperature, WeatherLayerType.OceanCurrentsDirection,
            WeatherLayerType.OceanCurrentsSpeed, WeatherLayerType.WaveDirection, WeatherLayerType.WaveHeight,
            WeatherLayerType.WavePeriods, WeatherLayerType.SwellDirection, WeatherLayerType.SwellHeight,
            WeatherLayerType.SwellPeriods
        };
        return maritimeLayers.Contains(weatherLayerType);
    }

    /// <summary>
    /// Membership test behind the Conditions category, covering 14 layers. SatelliteVisible belongs
    /// here, not to the radar group.
    /// </summary>
    private static bool IsConditions(WeatherLayerType weatherLayerType) => new[]
    {
        WeatherLayerType.Rain, WeatherLayerType.SnowDepth, WeatherLayerType.AirPressure,
        WeatherLayerType.SurfaceTemperatures, WeatherLayerType.DewPoint, WeatherLayerType.Humidity,
        WeatherLayerType.WindDirection, WeatherLayerType.WindSpeed, WeatherLayerType.WindGusts,
        WeatherLayerType.WindChill, WeatherLayerType.Visibility, WeatherLayerType.SatelliteVisible,
        WeatherLayerType.CloudCoverage, WeatherLayerType.UVIndex
    }.Contains(weatherLayerType);

    /// <summary>
    /// Membership test behind the WeatherRadar category, which holds only Radar and Lightning.
    /// </summary>
    private static bool IsRadarAndSatellite(WeatherLayerType weatherLayerType) => new[]
    {
            WeatherLayerType.Radar, WeatherLayerType.Lightning
    }.Contains(weatherLayerType);

    /// <summary>
    /// Time window around now for a layer's frames. MinTime is negative, so adding it to now gives
    /// the start.
    /// </summary>
    public static (TimeSpan MinTime, TimeSpan MaxTime) AsRange(this WeatherLayerType type)
    {
        // Lightning, SatelliteVisible and UVIndex get one day back and two days ahead: with now at
        // noon, their frames run from noon the day before to noon two days later. Every other
        // layer, unlisted ones included, gets two days back and seven days ahead.
        return type switch
        {
            WeatherLayerType.Lightning or
            WeatherLayerType.SatelliteVisible or
            WeatherLayerType.UVIndex => (TimeSpan.FromDays(-1), TimeSpan.FromDays(2)),
            _ => (TimeSpan.FromDays(-2), TimeSpan.FromDays(7)) // default
        };
    }
}
