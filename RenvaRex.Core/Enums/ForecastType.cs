/*
 * Forecast kinds take implicit values 0 to 9 in declaration order, so reordering the members
 * changes their numbers.
 */
namespace RenvaRex.Core.Enums
{
    public enum ForecastType
    {
        WeatherForecast,

        WindForecast,

        WavesHeight,

        BarometricPressure,

        TidalStates,

        Sun,

        MoonPhase,

        FishForecast,

        WaterLevel,

        WaterFlow

    }
}
