/*
 * Extends a wind forecast with a list of per-hour wind forecasts, which starts null and is stored
 * as given.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Models.Forecast
{
	public class WindForecastDetail : WindForecast, IForecastConditionHourly<WindForecast>
	{
		private IList<WindForecast> _hourlyForecast;
		public IList<WindForecast> HourlyForecast
		{
			get { return _hourlyForecast; }
			set { SetProperty( ref _hourlyForecast, value); }
		}
	}
}
