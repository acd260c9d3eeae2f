namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// Slippy-map tile address: column X, row Y at zoom Z.
/// </summary>
public class MapTilesCoordinates
{
    public int X { get; set; }
    public int Y { get; set; }
    public int Z { get; set; }
}
