namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// A tap on the map: where it landed, the touch radius in map units and the zoom at that moment.
/// </summary>
public class MapClick
{
    public Coordinate Coordinates { get; set; }
    public float TouchAreaRadio { get; set; }
    public float Zoom { get; set; }
}
