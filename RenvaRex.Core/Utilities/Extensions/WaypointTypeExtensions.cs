using System.ComponentModel.DataAnnotations;
using System.Reflection;
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Utilities.Extensions;

public static class WaypointTypeExtensions
{
    /// <summary>
    /// The waypoint subtype entity: Waypoint (33) × 100 plus the waypoint type's number, e.g.
    /// Fishing_Baitfish (2) gives Waypoint_Fishing_Baitfish (3302).
    /// </summary>
    public static EntityType GetEntityType(this WaypointType waypointType)
    {
        return (EntityType)((int)EntityType.Waypoint * 100 + (int)waypointType);
    }

    /// <summary>
    /// The Display name of the type, e.g. "Bait Fish" for Fishing_Baitfish; Marker, which has
    /// none, gives its member name.
    /// </summary>
    public static string GetName(this WaypointType waypointType)
    {
        var field = typeof(WaypointType).GetField(waypointType.ToString(), BindingFlags.Public | BindingFlags.Static);
        return field?.GetCustomAttribute<DisplayAttribute>()?.Name ?? waypointType.ToString();
    }

    /// <summary>
    /// The image of the type: "waypoint_type_" and the member name in lower case, e.g.
    /// waypoint_type_fishing_baitfish.
    /// </summary>
    public static string GetPhotoName(this WaypointType waypointType) => $"waypoint_type_{waypointType.ToString().ToLowerInvariant()}";

    /// <summary>
    /// Whether the type belongs to the category: All holds every type, Marker the types without a
    /// category prefix (Marker, FishingTip, Notes), any other category the types named after it,
    /// e.g. Fishing holds Fishing_Baitfish.
    /// </summary>
    public static bool Contains(this WaypointTypeCategory category, WaypointType waypointType)
    {
        var name = waypointType.ToString();
        return category switch
        {
            WaypointTypeCategory.All => true,
            WaypointTypeCategory.Marker => !name.Contains('_'),
            _ => name.StartsWith(category + "_", StringComparison.Ordinal)
        };
    }
}
