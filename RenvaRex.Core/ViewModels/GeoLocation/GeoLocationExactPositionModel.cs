namespace RenvaRex.Core.ViewModels.GeoLocation;

/// <summary>
/// A point chosen on the map, named for display; IsFromGeoLocation tells whether it came from the
/// device's location.
/// </summary>
public class GeoLocationExactPositionModel
{
    public string Name { get; set; }
    public bool IsFromGeoLocation { get; set; }
    public double ExactLatitude { get; set; }
    public double ExactLongitude { get; set; }
}
