/*
 * Time buckets for gauge readings, from Day at 1 to Year at 4.
 */
namespace RenvaRex.Core.Models.Forecast
{
    public enum GaugeGrouping
    {
        Day = 1,
        Week,
        Month,
        Year
    }
}
