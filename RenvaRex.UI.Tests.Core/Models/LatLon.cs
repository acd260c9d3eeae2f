/*
 * Holds a latitude and longitude pair as two settable double values.
 */
namespace RenvaRex.UI.Tests.Core.Models;

public class LatLon
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}
