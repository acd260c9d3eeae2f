/*
 * Extends a fish forecast with a list of per-hour fish forecasts, which starts null and is stored
 * as given when set.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Models.Forecast
{
	public class FishForecastDetail : FishForecast, IForecastConditionHourly<FishForecast>
    {
        private IList<FishForecast> _hourlyForecast;

        public IList<FishForecast> HourlyForecast
        {
            get { return _hourlyForecast; }
            set { SetProperty( ref _hourlyForecast, value); }
        }
    }
}
