/*
 * Extends a tide forecast with a list of per-hour tide forecasts, which starts null and is stored
 * as given.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Models.Forecast
{
	public class TideForecastDetail : TideForecast, IForecastConditionHourly<TideForecast>
    {
		private IList<TideForecast> _hourlyForecast;
		public IList<TideForecast> HourlyForecast
		{
			get { return _hourlyForecast; }
			set { SetProperty( ref _hourlyForecast, value); }
		}
    }
}
