/*
 * Two enums for map tools. MapQuickMenuOption gives each quick menu entry an explicit number, and
 * MapToolsType lists tool kinds with implicit values counting from 0.
 */
using RenvaRex.Core.Messages;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.ViewModels.Maps.Data;

/// <summary>
/// Every value is explicit, so members can be reordered without changing any stored number. Names
/// sharing a prefix share a numeric range, for example Layer entries from 20001 to 20012 and Toggle
/// entries from 30001 to 30033. Casting an unlisted int yields an unnamed value.
/// </summary>
public enum MapQuickMenuOption
{
    ZoomIn = 1001,
    ZoomOut = 1002,
    CurrentLocation = 1003,
    QuickActions = 1004,
    MapModes = 1005,
    PointNorth = 1006,
    ExactPosition = 1007,
    WeatherTimelineFixed = 1009,
    FeatureIntelFixed = 10008,
    FeatureIntel = 10001,
    FeatureMapTools = 10002,
    FeatureForecast = 10003,
    ToolAddWaypoints = 11001,
    ToolMeasure = 11202,
    ToolShareCoordinates = 11003,
    ToolMissingPointOfInterest = 11004,
    ToolCompass = 11005,
    ToolDiscovery = 11006,
    ToolWaypointsList = 11010,
    ToolWeatherTimeline = 11011,
    LayerNauticalCharts = 20001,
    LayerOceanContours = 20002,
    LayerShadedRelief = 20003,
    LayerWaterFlowDirection = 20004,
    LayerNavionics = 20011,
    LayerPublicLand = 20012,
    ToggleWaters = 30001,
    ToggleCatches = 30004,
    ToggleFishingSpots = 30005,
    ToggleReports = 30006,
    TogglePosts = 30010,
    ToggleBuoys = 30011,
    ToggleGauges = 30012,
    ToggleAccessPoints = 30029,
    ToggleUnderwaterStructures = 30030,
    ToggleWaypoints = 30033,
    
}

/// <summary>
/// Values follow declaration order, so inserting a member shifts the numbers of every member after
/// it.
/// </summary>
public enum MapToolsType
{
    AddWaypoint,
    Measure,
    ShareCoordinates,
    MissingPoi,
    Compass,
    CurrentCoordinates,
    Zoom,
    ShowLabels,
    ShowDiscovery,
    ShowIntelButton,
    WeatherTimeline
}
