using RenvaRex.Core.Models;
using RenvaRex.Core.NativeCores;

namespace RenvaRex.Core.ViewModels.Components.Map;

/// <summary>
/// A camera position of a map; Coordinates is the camera centre. Two positions are equal when
/// centre, zoom and bearing match.
/// </summary>
public class MapPosition : FACamera
{
    public Coordinate Coordinates
    {
        get => Center;
        set => Center = value;
    }

    public override bool Equals(object obj) =>
        obj is MapPosition other
        && Zoom == other.Zoom
        && Bearing == other.Bearing
        && Radius == other.Radius
        && Coordinates?.Latitude == other.Coordinates?.Latitude
        && Coordinates?.Longitude == other.Coordinates?.Longitude;

    public override int GetHashCode() => System.HashCode.Combine(Coordinates?.Latitude, Coordinates?.Longitude, Zoom, Bearing, Radius);
}
