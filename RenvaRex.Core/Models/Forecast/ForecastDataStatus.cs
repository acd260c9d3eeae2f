/*
 * Status of forecast data; Error uses -1, while the other members are 0 to 2.
 */
namespace RenvaRex.Core.Models.Forecast
{
    public enum ForecastDataStatus
    {
        Ok = 0,
        NoData = 1,
        Error = -1,
        DoesNotApplyToLocation = 2
    }
}
