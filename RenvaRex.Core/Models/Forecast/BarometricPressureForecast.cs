namespace RenvaRex.Core.Models.Forecast
{
    /// <summary>
    /// Air pressure condition; value, text and trend indicator live in the base fields.
    /// </summary>
    public class BarometricPressureForecast : ForecastCondition
    {
    }
}
