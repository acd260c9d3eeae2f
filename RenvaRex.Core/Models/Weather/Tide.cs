/*
 * One tide event, with its time and type kept as strings and a float height.
 */
namespace RenvaRex.Core.Models.Weather;

public class Tide
{
  public string Time { get; set; }

  public float Height { get; set; }

  public string Type { get; set; }
}
