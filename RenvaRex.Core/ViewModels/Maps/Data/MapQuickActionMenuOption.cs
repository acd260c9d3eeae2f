/*
 * Supplies the display data and gating rules for the map quick action menu: a list-row type plus
 * extension methods on MapQuickMenuOption that give each option its title, description, icon, tint
 * and fill flags, membership placement, feature and availability. Option values are split by
 * numeric range: values 20000–20999 encode a MapLayerType and 30000–30999 an EntityType, each as
 * the value minus that base. Most methods first switch on named options and, in their default
 * branch, fall back to the layer or entity range. AvailableOptions groups the pickable options
 * under three headings, and AvailableOptionsFlat merges them so IsAvailableToUser can test
 * membership.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services.Memberships;

namespace RenvaRex.Core.ViewModels.Maps.Data;

/// <summary>
/// One row of the quick action list, carrying the option it stands for in Option along with its
/// display state; Image, ShouldTint and ShouldFill match what GetImageName, ShouldTintIcon and
/// ShouldFillIcon compute per option.
/// </summary>
public class MapQuickActionListItem : Lists.Items.Common.IListItem, Models.IId, Lists.Items.Common.ISelectableListItem,
  Lists.Items.Common.IIsSelectedListItem, Lists.Items.Common.ITwoLinesListItem, Lists.Items.Common.INamedListItem
{
  public string Id { get; set; }
  public Models.Text.AttributedText Name { get; set; }
  public string Subtitle { get; set; }
  public bool IsSelectionEnabled { get; set; }
  public bool IsSelected { get; set; }
  public string Image { get; set; }
  public bool ShowVipBadge { get; set; }
  public bool ShouldTint { get; set; }
  public bool ShouldFill { get; set; }
  public MapQuickMenuOption Option { get; set; }
}

public static class MapQuickActionMenuOptionsExtensions
{
  /// <summary>
  /// The options a user may choose, grouped under their section headings; an option absent from
  /// every group, such as ZoomIn or QuickActions, is reported unavailable by IsAvailableToUser.
  /// </summary>
  public static readonly Dictionary<string, HashSet<MapQuickMenuOption>> AvailableOptions = new()
  {
    ["Map Tools"] =
    [
      MapQuickMenuOption.ToolAddWaypoints,
      MapQuickMenuOption.ToolMeasure,
      MapQuickMenuOption.ToolShareCoordinates,
      MapQuickMenuOption.ToolMissingPointOfInterest,
      MapQuickMenuOption.ToolCompass,
      MapQuickMenuOption.ToolDiscovery,
      MapQuickMenuOption.ToolWaypointsList,
      MapQuickMenuOption.FeatureForecast,
      MapQuickMenuOption.FeatureIntel
    ],
    ["Map Layers"] =
    [
      MapQuickMenuOption.LayerNauticalCharts,
      MapQuickMenuOption.LayerNavionics,
      MapQuickMenuOption.LayerOceanContours,
      MapQuickMenuOption.LayerShadedRelief,
      MapQuickMenuOption.LayerWaterFlowDirection,
      MapQuickMenuOption.LayerPublicLand
    ],
    ["Map Pin"] =
    [
      MapQuickMenuOption.ToggleCatches,
      MapQuickMenuOption.ToggleFishingSpots,
      MapQuickMenuOption.ToggleReports,
      MapQuickMenuOption.TogglePosts,
      MapQuickMenuOption.ToggleWaypoints,
      MapQuickMenuOption.ToggleAccessPoints,
      MapQuickMenuOption.ToggleWaters,
      MapQuickMenuOption.ToggleBuoys,
      MapQuickMenuOption.ToggleGauges,
      MapQuickMenuOption.ToggleUnderwaterStructures
    ]
  };

  /// <summary>
  /// This must stay declared after AvailableOptions, because static field initializers run in text
  /// order and SelectMany over a not-yet-assigned dictionary would throw. The HashSet drops any
  /// option listed under more than one heading.
  /// </summary>
  public static readonly HashSet<MapQuickMenuOption> AvailableOptionsFlat =
    AvailableOptions.SelectMany(c => c.Value).ToHashSet();

  /// <summary>
  /// Returns the layer type encoded in a layer-range option, or null for any option outside
  /// 20000–20999.
  /// </summary>
  public static MapLayerType? AsMapLayerType(this MapQuickMenuOption option)
  {
    try
    {
      // For example, an option with value 20003 gives MapLayerType 3, while 19999 or 21000 gives
      // null.
      MapLayerType? type = (int)option is >= 20000 and < 21000
        ? (MapLayerType) ((int) option - 20000)
        : null;

      return type;
    }
    catch
    {
      return null;
    }
  }

  /// <summary>
  /// Same decoding as AsMapLayerType, but for the entity range: for example, value 30002 gives
  /// EntityType 2, anything outside 30000–30999 gives null.
  /// </summary>
  public static EntityType? AsEntityType(this MapQuickMenuOption option)
  {
    try
    {
      EntityType? type = (int)option is >= 30000 and < 31000
        ? (EntityType) ((int) option - 30000)
        : null;

      return type;
    }
    catch
    {
      return null;
    }
  }

  /// <summary>
  /// Named options get fixed titles; layer options take the layer type's name and entity options
  /// take the entity type's pluralized name.
  /// </summary>
  public static string GetTitle(this MapQuickMenuOption option)
  {
    switch (option)
    {
      case MapQuickMenuOption.ZoomIn: return "Zoom In";
      case MapQuickMenuOption.ZoomOut: return "Zoom Out";
      case MapQuickMenuOption.CurrentLocation: return "Current Location";
      case MapQuickMenuOption.QuickActions: return "Quick Actions";
      case MapQuickMenuOption.MapModes: return "Map Modes";
      case MapQuickMenuOption.PointNorth: return "Point North";
      case MapQuickMenuOption.ExactPosition: return "Exact Position";
      case MapQuickMenuOption.FeatureIntel: return "Fishing Intel";
      case MapQuickMenuOption.FeatureMapTools: return "Map Tools";
      case MapQuickMenuOption.FeatureForecast: return "Daily Forecast";
      case MapQuickMenuOption.ToolAddWaypoints: return "Add Waypoint";
      case MapQuickMenuOption.ToolMeasure: return "Measure";
      case MapQuickMenuOption.ToolShareCoordinates: return "Share Coordinates";
      case MapQuickMenuOption.ToolMissingPointOfInterest: return "Missing Point of Interest";
      case MapQuickMenuOption.ToolCompass: return "Compass";
      case MapQuickMenuOption.ToolDiscovery: return "Discovery";
      case MapQuickMenuOption.ToolWaypointsList: return "Waypoints List";
      case MapQuickMenuOption.ToolWeatherTimeline: return "Weather Timeline";

      default:
        // Reached only by options not named above, so a named option inside a range keeps its
        // fixed title.
        if ((int)option is >= 20000 and < 21000)
        {
          var mapLayerType = option.AsMapLayerType();
          return mapLayerType?.GetName();
        }

        if ((int)option is >= 30000 and < 31000)
        {
          var eType = option.AsEntityType();
          return eType?.Pluralize(true);
        }
        // Options outside both ranges with no case, such as FeatureIntelFixed or
        // WeatherTimelineFixed, get an empty title rather than null.
        return string.Empty;
    }
  }

  /// <summary>
  /// Only layer options get a generic description in the default branch; entity-range and other
  /// unnamed options return an empty string.
  /// </summary>
  public static string GetDescription(this MapQuickMenuOption option)
  {
    switch (option)
    {
      case MapQuickMenuOption.FeatureIntel: return "Quick access to Discover Waters";
      case MapQuickMenuOption.FeatureMapTools: return "Quick access to Map Tools";
      case MapQuickMenuOption.FeatureForecast: return "Quick access to Daily Forecast";
      case MapQuickMenuOption.ToolAddWaypoints: return "Quick access to Add Waypoint";
      case MapQuickMenuOption.ToolMeasure: return "Quick access to Measure";
      case MapQuickMenuOption.ToolShareCoordinates: return "Quick access to Discover Waters";
      case MapQuickMenuOption.ToolMissingPointOfInterest: return "Quick access to Missing Point of Interest";
      case MapQuickMenuOption.ToolCompass: return "Quick access to Compass";
      case MapQuickMenuOption.ToolDiscovery: return "Toggle Discovery on/off";
      case MapQuickMenuOption.ToolWaypointsList: return "Toggle Waypoints List on/off";
      case MapQuickMenuOption.ToolWeatherTimeline: return "Toggle Weather on/off";
      case MapQuickMenuOption.ToggleWaters: return "Toggle Water Pins on/off";
      case MapQuickMenuOption.ToggleCatches: return "Toggle Catch Pins on/off";
      case MapQuickMenuOption.ToggleGauges: return "Toggle Gauge Pins on/off";
      case MapQuickMenuOption.TogglePosts: return "Toggle Post Pins on/off";
      case MapQuickMenuOption.ToggleReports: return "Toggle Report Pins on/off";
      case MapQuickMenuOption.ToggleBuoys: return "Toggle Buoy Pins on/off";
      case MapQuickMenuOption.ToggleWaypoints: return "Toggle Waypoint Pins on/off";
      case MapQuickMenuOption.ToggleAccessPoints: return "Toggle Access Point Pins on/off";
      case MapQuickMenuOption.ToggleFishingSpots: return "Toggle Fishing Spot Pins on/off";
      case MapQuickMenuOption.ToggleUnderwaterStructures: return "Toggle Underwater Structure Pins on/off";
      default:
        if ((int)option is >= 20000 and < 21000)
        {
          return "Toggle on/off layer";
        }
        return string.Empty;
    }
  }

  /// <summary>
  /// Named cases take precedence over the layer-range fallback, which is why LayerPublicLand is
  /// listed explicitly: without that case its placement would come from the layer type's own
  /// lookup.
  /// </summary>
  public static MembershipDiscoveryPlacements? GetPlacement(this MapQuickMenuOption option)
  {
    switch (option)
    {
      case MapQuickMenuOption.ToggleCatches: return MembershipDiscoveryPlacements.VipMapActionToolbarCatchesItem;
      case MapQuickMenuOption.ToggleFishingSpots: return MembershipDiscoveryPlacements.VipMapActionToolbarFishingSpotsItem;
      case MapQuickMenuOption.TogglePosts: return MembershipDiscoveryPlacements.VipMapActionToolbarPostsItem;
      case MapQuickMenuOption.ToggleReports: return MembershipDiscoveryPlacements.VipMapActionToolbarReportsItem;
      case MapQuickMenuOption.ToggleWaypoints: return MembershipDiscoveryPlacements.VipMapActionToolbarWaypointsItem;
      case MapQuickMenuOption.ToolAddWaypoints: return MembershipDiscoveryPlacements.VipMapToolsWaypoints;
      case MapQuickMenuOption.LayerPublicLand: return null; // Not gated by discovery placement
      default:
        if ((int)option is >= 20000 and < 21000)
        {
          var mapLayerType = option.AsMapLayerType();
          return mapLayerType?.GetMapActionToolbarMembershipDiscoveryPlacement();
        }
        return null;
    }
  }

  /// <summary>
  /// Pin toggles for catches, fishing spots, posts and reports share ExactPostLocation; both
  /// waypoint options share Waypoints; other layers defer to their layer type, and LayerPublicLand
  /// is forced to null ahead of that fallback.
  /// </summary>
  public static Feature? GetFeature(this MapQuickMenuOption option)
  {
    switch (option)
    {
      case MapQuickMenuOption.ToggleCatches: return Feature.ExactPostLocation;
      case MapQuickMenuOption.ToggleFishingSpots: return Feature.ExactPostLocation;
      case MapQuickMenuOption.TogglePosts: return Feature.ExactPostLocation;
      case MapQuickMenuOption.ToggleReports: return Feature.ExactPostLocation;
      case MapQuickMenuOption.ToggleWaypoints: return Feature.Waypoints;
      case MapQuickMenuOption.ToolAddWaypoints: return Feature.Waypoints;
      case MapQuickMenuOption.LayerPublicLand: return null; // Not gated by feature
      default:
        if ((int)option is >= 20000 and < 21000)
        {
          var mapLayerType = option.AsMapLayerType();
          return mapLayerType?.GetFeature();
        }
        return null;
    }
  }

  /// <summary>
  /// True when the option is gated by a membership feature and has a placement where the upgrade
  /// is advertised, so both GetFeature and GetPlacement have a value.
  /// </summary>
  public static bool IsVipOnly(this MapQuickMenuOption option)
  {
    // For example, ToggleCatches has both a feature and a placement, so it is VIP-only, while
    // LayerPublicLand returns null from both and is not.
    return option.GetFeature() is not null && option.GetPlacement() is not null;
  }

  /// <summary>
  /// Layer icons are not tinted; every other option is. This is always the opposite of
  /// ShouldFillIcon, so each option is either tinted or filled.
  /// </summary>
  public static bool ShouldTintIcon(this MapQuickMenuOption option)
  {
    switch ((int)option >= 20000 && (int)option < 21000)
    {
      case true:
        // Layers
        return false;
      default:
        return true;
    }
  }

  /// <summary>
  /// Layer icons are filled; every other option is not.
  /// </summary>
  public static bool ShouldFillIcon(this MapQuickMenuOption option)
  {
    switch ((int)option >= 20000 && (int)option < 21000)
    {
      case true:
        // Layers
        return true;
      default:
        return false;
    }
  }

  /// <summary>
  /// Layer options with no named case take their image from the layer type; unnamed options outside
  /// that range, including entity-range ones, get an empty string.
  /// </summary>
  public static string GetImageName(this MapQuickMenuOption option)
  {
    switch (option)
    {
      case MapQuickMenuOption.ZoomIn: return "icon_zoom_in";
      case MapQuickMenuOption.ZoomOut: return "icon_zoom_out";
      case MapQuickMenuOption.CurrentLocation: return "current_location_icon";
      case MapQuickMenuOption.QuickActions: return "icon_quick_actions";
      case MapQuickMenuOption.MapModes: return "icon_map_modes";
      case MapQuickMenuOption.PointNorth: return "compass_north";
      case MapQuickMenuOption.ExactPosition: return "exact_position_pin";
      case MapQuickMenuOption.FeatureIntelFixed: return "local_intel";
      case MapQuickMenuOption.WeatherTimelineFixed: return "icon_weather_play";
      case MapQuickMenuOption.FeatureIntel: return "local_intel";
      case MapQuickMenuOption.FeatureMapTools: return "icon_map_tools";
      case MapQuickMenuOption.FeatureForecast: return "icon_weather";
      case MapQuickMenuOption.ToolAddWaypoints: return "icon_waypoint_add";
      case MapQuickMenuOption.ToolMeasure: return "measure_icon";
      case MapQuickMenuOption.ToolShareCoordinates: return "share_coordinates_icon";
      case MapQuickMenuOption.ToolMissingPointOfInterest: return "missing_poi_icon";
      case MapQuickMenuOption.ToolCompass: return "compass_black_icon";
      case MapQuickMenuOption.ToolDiscovery: return "discovery_icon";
      case MapQuickMenuOption.ToolWaypointsList: return "waypoints_list_icon";
      case MapQuickMenuOption.ToolWeatherTimeline: return "icon_weather_timeline";
      case MapQuickMenuOption.ToggleWaters: return "icon_waters";
      case MapQuickMenuOption.ToggleCatches: return "icon_catches";
      case MapQuickMenuOption.ToggleFishingSpots: return "icon_fishing_spot";
      case MapQuickMenuOption.ToggleReports: return "icon_report";
      case MapQuickMenuOption.TogglePosts: return "icon_post";
      case MapQuickMenuOption.ToggleBuoys: return "icon_buoys";
      case MapQuickMenuOption.ToggleGauges: return "icon_gauges";
      case MapQuickMenuOption.ToggleAccessPoints: return "icon_access_points";
      case MapQuickMenuOption.ToggleUnderwaterStructures: return "icon_underwater";
      case MapQuickMenuOption.ToggleWaypoints: return "waypoint";
      default:
        if ((int)option is >= 20000 and < 21000)
        {
          var mapLayerType = option.AsMapLayerType();
          return mapLayerType?.GetLayerImageName();
        }
        return string.Empty;
    }
  }

  /// <summary>
  /// Membership in AvailableOptionsFlat only; it does not check the user's membership, which
  /// GetFeature and GetPlacement describe separately.
  /// </summary>
  public static bool IsAvailableToUser(this MapQuickMenuOption option)
  {
    return AvailableOptionsFlat.Contains(option);
  }
}
