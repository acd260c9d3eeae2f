namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// Zoom limits of the map tiles in use.
/// </summary>
public class ZoomSettings
{
    public int MaxTileZoomLevel { get; set; }
}
