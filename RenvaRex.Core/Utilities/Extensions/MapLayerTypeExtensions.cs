/*
 * Maps each MapLayerType to the texts, image names, feature and membership placements shown for
 * it, through stateless switch expressions. Six layers have their own arms in the name,
 * description and image switches. Any other value gets its enum name from GetName and an empty
 * string from the description and image methods. GetFeature ignores its argument. The two
 * placement methods differ in how they handle layers without an arm.
 */
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services.Memberships;

namespace RenvaRex.Core.Utilities.Extensions;

/// <summary>
/// Display texts, images, premium feature and membership placements of the map tile layers.
/// </summary>
public static class MapLayerTypeExtensions
{
    /// <summary>
    /// The names match the ones the usage tracker records.
    /// </summary>
    public static string GetName(this MapLayerType layer) => layer switch
    {
        MapLayerType.NauticalCharts => "US Nautical Charts",
        MapLayerType.Contours => "Ocean Contours",
        MapLayerType.ShadedRelief => "Shaded Relief",
        MapLayerType.WaterFlowDirection => "USGS Water Flow Direction",
        MapLayerType.NavionicsDepthCharts => "Navionics Depth Chart",
        MapLayerType.PublicLands => "US Public Lands",
        _ => layer.ToString()
    };

    /// <summary>
    /// Covers the same six layers as GetName; any other layer gives an empty string, not null.
    /// </summary>
    public static string GetLayerDescription(this MapLayerType layer) => layer switch
    {
        MapLayerType.NauticalCharts => "NOAA charts of US coastal waters",
        MapLayerType.Contours => "Depth contour lines of the oceans",
        MapLayerType.ShadedRelief => "Terrain shading of land and lake beds",
        MapLayerType.WaterFlowDirection => "Direction of flow of US rivers and streams",
        MapLayerType.NavionicsDepthCharts => "Detailed depth charts of lakes and coasts",
        MapLayerType.PublicLands => "Public land boundaries in the US",
        _ => ""
    };

    /// <summary>
    /// Image resource name of the layer; a layer without an arm gives an empty string rather than
    /// null.
    /// </summary>
    public static string GetLayerImageName(this MapLayerType layer) => layer switch
    {
        MapLayerType.NauticalCharts => "map_layer_nautical_charts",
        MapLayerType.Contours => "map_layer_contours",
        MapLayerType.ShadedRelief => "map_layer_shaded_relief",
        MapLayerType.WaterFlowDirection => "map_layer_water_flow_direction",
        MapLayerType.NavionicsDepthCharts => "map_layer_navionics",
        MapLayerType.PublicLands => "map_layer_public_lands",
        _ => ""
    };

    /// <summary>
    /// Every layer belongs to the map layers feature; callers treat public lands as free on their
    /// own (they check it before asking).
    /// </summary>
    public static Feature GetFeature(this MapLayerType layer) => Feature.MapLayers;

    /// <summary>
    /// PublicLands has no arm of its own and reaches its placement through the default arm. Every
    /// unlisted value, for example (MapLayerType)99, also gets VipMapLayersAndPinsPublicLands, and
    /// so would a new layer added without an arm here.
    /// </summary>
    public static MembershipDiscoveryPlacements GetMapLayersAndPinsMembershipDiscoveryPlacement(this MapLayerType layer) => layer switch
    {
        MapLayerType.NauticalCharts => MembershipDiscoveryPlacements.VipMapLayersAndPinsNauticalCharts,
        MapLayerType.Contours => MembershipDiscoveryPlacements.VipMapLayersAndPinsContours,
        MapLayerType.ShadedRelief => MembershipDiscoveryPlacements.VipMapLayersAndPinsShadedRelief,
        MapLayerType.WaterFlowDirection => MembershipDiscoveryPlacements.VipMapLayersAndPinsWaterFlowDirection,
        MapLayerType.NavionicsDepthCharts => MembershipDiscoveryPlacements.VipMapLayersAndPinsNavionics,
        _ => MembershipDiscoveryPlacements.VipMapLayersAndPinsPublicLands
    };

    /// <summary>
    /// Nullable, unlike the method above: PublicLands and any layer without an arm give null.
    /// </summary>
    public static MembershipDiscoveryPlacements? GetMapActionToolbarMembershipDiscoveryPlacement(this MapLayerType layer) => layer switch
    {
        MapLayerType.NauticalCharts => MembershipDiscoveryPlacements.VipMapActionToolbarNauticalChartsItem,
        MapLayerType.Contours => MembershipDiscoveryPlacements.VipMapActionToolbarContoursItem,
        MapLayerType.ShadedRelief => MembershipDiscoveryPlacements.VipMapActionToolbarShadedReliefItem,
        MapLayerType.WaterFlowDirection => MembershipDiscoveryPlacements.VipMapActionToolbarWaterFlowDirectionItem,
        MapLayerType.NavionicsDepthCharts => MembershipDiscoveryPlacements.VipMapActionToolbarNavionicsItem,
        _ => null
    };
}
