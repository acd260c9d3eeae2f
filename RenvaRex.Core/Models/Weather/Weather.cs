/*
 * One set of weather readings for a time given as a string, mostly floats, with an integer weather
 * code and cloud cover.
 */
namespace RenvaRex.Core.Models.Weather;

public class Weather
{
  public string Time { get; set; }

  public float Temperature { get; set; }

  public float WindSpeed { get; set; }

  public float WindDirection { get; set; }

  public int WeatherCode { get; set; }

  public float Precipitation { get; set; }

  public float Humidity { get; set; }

  public float Visibility { get; set; }

  public float Pressure { get; set; }

  public int CloudCover { get; set; }

  /// <summary>
  /// Nullable, unlike the other readings, so a missing water temperature stays distinct from zero.
  /// </summary>
  public float? WaterTemperature { get; set; }

  public float DewPoint { get; set; }

  public float HeatIndex { get; set; }

  public float WindChill { get; set; }
}
