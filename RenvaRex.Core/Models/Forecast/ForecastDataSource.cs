namespace RenvaRex.Core.Models.Forecast
{
    /// <summary>
    /// Names of the forecast data sets; ToString gives the key used in the Data, DataStatus and
    /// DataSources dictionaries.
    /// </summary>
    public enum ForecastDataSource
    {
        AirPresure,
        AirTemperature,
        Humidity,
        Weather
    }
}
