
namespace RenvaRex.Core.Models.Forecast;

public class MissingReportTide
{
  public string Id { get; set; }

  public TideLocationType LocationType { get; set; }

  public string LocationId { get; set; }

  /// <summary>
  ///   The location of the source (buoy, etc) where the tides were retrieved
  /// </summary>
  public Common.Point Location { get; set; }

  /// <summary>
  /// When Location is missing, both coordinates read 0, so absent and a real zero coordinate look
  /// the same.
  /// </summary>
  public double Latitude => Location?.Latitude ?? 0;

  public double Longitude => Location?.Longitude ?? 0;
}
