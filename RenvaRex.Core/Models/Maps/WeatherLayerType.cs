/*
 * Lists the weather and ocean layers a map can show, numbered 1 to 25 with no zero member. As a
 * result, default(WeatherLayerType) is the unnamed value 0. The wind, ocean current, wave and
 * swell kinds each sit in consecutive runs.
 */
namespace RenvaRex.Core.Models.Maps;

public enum WeatherLayerType
{
    Radar = 1,
    Lightning = 2,
    Rain = 3,
    SnowDepth = 4,
    AirPressure = 5,
    SurfaceTemperatures = 6,
    DewPoint = 7,
    Humidity = 8,
    WindDirection = 9,
    WindSpeed = 10,
    WindGusts = 11,
    WindChill = 12,
    Visibility = 13,
    SatelliteVisible = 14,
    CloudCoverage = 15,
    UVIndex = 16,
    SeaSurfaceTemperature = 17,
    OceanCurrentsDirection = 18,
    OceanCurrentsSpeed = 19,
    WaveDirection = 20,
    WaveHeight = 21,
    WavePeriods = 22,
    SwellDirection = 23,
    SwellHeight = 24,
    SwellPeriods = 25
}
