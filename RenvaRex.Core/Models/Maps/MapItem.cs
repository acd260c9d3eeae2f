using System.Globalization;
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// A pin on the map: an entity id and type at a position, with the number of posts it stands for.
/// </summary>
public class MapItem
{
    public string Id { get; set; }
    public EntityType Type { get; set; }
    public Coordinate Coordinates { get; set; }
    public int PostCount { get; set; }

    /// <summary>
    /// Key of a position rounded to six decimals (about 0.1 m), so two pins closer than that share
    /// a key. Invariant culture keeps the key the same on every locale.
    /// </summary>
    public static string GetPositionIdForLatAndLong(double latitude, double longitude) =>
        string.Format(CultureInfo.InvariantCulture, "{0:F6},{1:F6}", latitude, longitude);
}
