/*
 * Bundles a day's temperature range, tides, sun and moon times as strings, a moon phase, hourly
 * readings and a single Weather entry.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Models.Weather;


public class WeatherResponse
{
  public int MaxTemp { get; set; }

  public int MinTemp { get; set; }

  public List<Tide> Tides { get; set; }

  public string Sunrise { get; set; }

  public string Sunset { get; set; }

  public string Moonrise { get; set; }

  public string Moonset { get; set; }

  public float MoonPhase { get; set; }

  public List<Weather> Hourly { get; set; }

  public Weather Weather { get; set; }
}
