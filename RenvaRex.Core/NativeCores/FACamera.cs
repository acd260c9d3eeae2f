using RenvaRex.Core.Models;

namespace RenvaRex.Core.NativeCores;

/// <summary>
/// Where the map camera looks: a center, a zoom level or a radius in meters that must fit on
/// screen, and the bearing in degrees (0 is north up).
/// </summary>
public class FACamera
{
    public Coordinate Center { get; set; }

    /// <summary>
    /// Meters from the center that the view keeps visible; when null, Zoom applies (0 keeps the
    /// current zoom).
    /// </summary>
    public float? Radius { get; set; }

    public float Zoom { get; set; }

    public float Bearing { get; set; }

    public static FACamera FromRadius(Coordinate center, float radiusInMeters)
        => new FACamera { Center = center, Radius = radiusInMeters };

    /// <summary>
    /// A camera on the coordinate that keeps the current zoom.
    /// </summary>
    public static implicit operator FACamera(Coordinate center) => center == null ? null : new FACamera { Center = center };
}
