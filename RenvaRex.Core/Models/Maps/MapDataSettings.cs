using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// What a map mode draws: the base map type, the entity pins, the tile and weather layers, and the
/// filters applied to the pins.
/// </summary>
public class MapDataSettings
{
    private static readonly EntityType[] PostPinTypes =
        { EntityType.Catch, EntityType.Location, EntityType.Report, EntityType.PhotoPost };

    /// <summary>
    /// Waypoint types the user has, loaded once and shared by every settings instance.
    /// </summary>
    public static IEnumerable<EntityType> AvailableWaypointTypes { get; set; } = new List<EntityType>();

    public MapType MapType { get; set; }
    public List<EntityType> Pins { get; set; } = new List<EntityType>();
    public List<MapLayerType> Layers { get; set; } = new List<MapLayerType>();
    public List<WeatherLayerType> WeatherLayers { get; set; } = new List<WeatherLayerType>();
    public List<WaterType> WaterTypes { get; set; } = new List<WaterType>();
    public List<IdDescription<string>> FishSpecies { get; set; } = new List<IdDescription<string>>();
    public bool MyPostsOnly { get; set; }

    /// <summary>
    /// Every post pin type a map can show: catches, fishing spots, reports and photo posts.
    /// </summary>
    public IEnumerable<EntityType> AllPostPins => PostPinTypes;

    public IEnumerable<EntityType> AllAccessPointPins => Enum.GetValues<EntityType>()
        .Where(t => t != EntityType.AccessPoint && t.IsAccessPoint());

    public IEnumerable<EntityType> AllUnderwaterStructurePins => Enum.GetValues<EntityType>()
        .Where(t => t != EntityType.UnderwaterStructure && t.IsUnderWaterStructure());

    public bool HasPin(EntityType type) => Pins?.Contains(type) == true;

    public bool HasLayer(MapLayerType layer) => Layers?.Contains(layer) == true;

    public bool HasWeatherLayer(WeatherLayerType layer) => WeatherLayers?.Contains(layer) == true;

    public bool HasAnyPostPin() => Pins?.Any(p => p.IsPost()) == true;

    public bool HasAnyAccessPointPin() => Pins?.Any(p => p.IsAccessPoint()) == true;

    public bool HasAnyUnderwaterStructurePin() => Pins?.Any(p => p.IsUnderWaterStructure()) == true;

    public bool HasAnyWaypointPin() => Pins?.Any(p => p.IsWaypoint()) == true;

    /// <summary>
    /// True when the pins are narrowed by species or water type, or, when includeMyPostsOnly is
    /// set, to the user's own posts.
    /// </summary>
    public bool HasAnyFilter(bool includeMyPostsOnly) =>
        FishSpecies?.Any() == true
        || WaterTypes?.Any() == true
        || (includeMyPostsOnly && MyPostsOnly);

    /// <summary>
    /// Adds the pins not shown yet; pins already there are kept once.
    /// </summary>
    public void AddPins(params EntityType[] pins)
    {
        Pins ??= new List<EntityType>();
        foreach (var pin in pins.Where(p => !Pins.Contains(p)))
        {
            Pins.Add(pin);
        }
    }

    public void RemoveAllPins() => Pins?.Clear();

    /// <summary>
    /// Adds the weather layers not shown yet.
    /// </summary>
    public void AddWeatherLayers(params WeatherLayerType[] layers)
    {
        WeatherLayers ??= new List<WeatherLayerType>();
        foreach (var layer in layers.Where(l => !WeatherLayers.Contains(l)))
        {
            WeatherLayers.Add(layer);
        }
    }

    /// <summary>
    /// Removes each given layer that is shown and adds each one that is not.
    /// </summary>
    public void ToggleWeatherLayers(params WeatherLayerType[] layers)
    {
        WeatherLayers ??= new List<WeatherLayerType>();
        foreach (var layer in layers)
        {
            if (!WeatherLayers.Remove(layer))
            {
                WeatherLayers.Add(layer);
            }
        }
    }
}
