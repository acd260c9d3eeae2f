/*
 * Forecast condition that also holds an hourly list of conditions of type T.
 */
namespace RenvaRex.Core.Models.Forecast
{
    using System.Collections.Generic;

    public interface IForecastConditionHourly<T> : IForecastCondition where T : IForecastCondition
    {
        public IList<T> HourlyForecast { get; set; }

    }
}
