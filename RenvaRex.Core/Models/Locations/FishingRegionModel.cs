namespace RenvaRex.Core.Models.Locations;

/// <summary>
/// The user's home fishing area: a center and a radius in meters.
/// </summary>
public class FishingRegionModel
{
    public double Latitude { get; set; }

    public double Longitude { get; set; }

    public int Radius { get; set; }
}
