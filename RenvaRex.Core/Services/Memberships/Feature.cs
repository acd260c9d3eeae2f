namespace RenvaRex.Core.Services.Memberships;

/// <summary>
/// App features whose use depends on the membership.
/// </summary>
public enum Feature
{
    CustomMapModes,
    WeatherLayers,
    Waypoints,
    ExactPostLocation,
    MapLayers,
    MapTypeSatellite3D,
    PostInsights,
    ViewAnyInsights,
}
