/*
 * Groups a gauge's flow, level and temperature readings.
 */
using System;
using System.Text.Json.Serialization;

namespace RenvaRex.Core.Models.Weather;

public class GaugeLevels
{
  public Level WaterFlow { get; set; }

  public Level WaterLevel { get; set; }

  public Level Temperature { get; set; }

  /// <summary>
  /// Skipped by System.Text.Json, and defaults to the UTC time the instance was created.
  /// </summary>
  [JsonIgnore]
  public DateTime ResponseTime { get; set; } = DateTime.UtcNow;
}
