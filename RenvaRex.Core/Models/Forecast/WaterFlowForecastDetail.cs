/*
 * Extends a water-flow forecast with a list of per-hour water-flow forecasts, which starts null
 * and is stored as given when set.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Models.Forecast
{
	public class WaterFlowForecastDetail : WaterFlowForecast, IForecastConditionHourly<WaterFlowForecast>
    {
        private IList<WaterFlowForecast> _hourlyForecast;
        public IList<WaterFlowForecast> HourlyForecast
        {
            get { return _hourlyForecast; }
            set { SetProperty( ref _hourlyForecast, value); }
        }
    }
}
