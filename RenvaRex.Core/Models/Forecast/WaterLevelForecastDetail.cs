/*
 * Extends a water-level forecast with a list of hourly WaterLevelForecast entries, replaced as a
 * whole through the inherited SetProperty.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Models.Forecast;

public class WaterLevelForecastDetail : WaterLevelForecast, IForecastConditionHourly<WaterLevelForecast>
{
  private IList<WaterLevelForecast> _hourlyForecast;

  public IList<WaterLevelForecast> HourlyForecast
  {
    get => _hourlyForecast;
    set => SetProperty(ref _hourlyForecast, value);
  }
}
