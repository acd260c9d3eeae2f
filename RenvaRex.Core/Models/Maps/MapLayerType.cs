namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// Tile layers drawn over the base map. The values are the offsets that the 20000 block of
/// MapQuickMenuOption adds to, so they must not change.
/// </summary>
public enum MapLayerType
{
    NauticalCharts = 1,
    Contours = 2,
    ShadedRelief = 3,
    WaterFlowDirection = 4,
    NavionicsDepthCharts = 11,
    PublicLands = 12,
}
