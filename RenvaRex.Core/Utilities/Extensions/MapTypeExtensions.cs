using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services.Memberships;

namespace RenvaRex.Core.Utilities.Extensions;

/// <summary>
/// Display texts, images, usage names and membership placement of the base map types.
/// </summary>
public static class MapTypeExtensions
{
    public static string GetName(this MapType mapType) => mapType switch
    {
        MapType.Standard => "Standard",
        MapType.Hybrid => "Hybrid",
        MapType.Satellite => "Satellite",
        MapType.Satellite3D => "Satellite 3D",
        MapType.GEBCO => "Ocean Depth (GEBCO)",
        MapType.USGSNationalMap => "USGS National Map",
        _ => mapType.ToString()
    };

    public static string GetDescription(this MapType mapType) => mapType switch
    {
        MapType.Standard => "Roads, places and water outlines",
        MapType.Hybrid => "Satellite imagery with roads and labels",
        MapType.Satellite => "Satellite imagery without labels",
        MapType.Satellite3D => "Satellite imagery with 3D terrain",
        MapType.GEBCO => "Global ocean and lake bathymetry",
        MapType.USGSNationalMap => "US topographic map",
        _ => ""
    };

    public static string GetMapTypeImageName(this MapType mapType) => mapType switch
    {
        MapType.Standard => "map_type_standard",
        MapType.Hybrid => "map_type_hybrid",
        MapType.Satellite => "map_type_satellite",
        MapType.Satellite3D => "map_type_satellite_3d",
        MapType.GEBCO => "map_type_gebco",
        MapType.USGSNationalMap => "map_type_usgs",
        _ => ""
    };

    /// <summary>
    /// Sub feature name recorded by the feature usage tracker, e.g. "Map Type - Hybrid".
    /// </summary>
    public static string GetMapTypeSubfeature(this MapType mapType) => $"Map Type - {mapType.GetName()}";

    /// <summary>
    /// Only the VIP map types have a placement; the free ones give null.
    /// </summary>
    public static MembershipDiscoveryPlacements? GetMembershipDiscoveryPlacement(this MapType mapType) => mapType switch
    {
        MapType.Satellite3D => MembershipDiscoveryPlacements.VipMapLayersAndPinsSatellite3D,
        _ => null
    };
}
