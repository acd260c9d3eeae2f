/*
 * Turns the water type, water access and water activity enums into display labels through three
 * GetName overloads, each a switch whose ToString fallback means unlisted values still yield text.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Utilities.Extensions;
public static class BodyOfWaterEnumExtensions
{
    /// <summary>
    /// Canal is labelled "Canal/Ditch", wider than its member name, and members that combine two
    /// kinds of water join the parts with a slash.
    /// </summary>
    public static string GetName(this WaterType waterType)
    {
        return waterType switch
        {
            WaterType.LakePond => "Lake/Pond",
            WaterType.StreamRiver => "Stream/River",
            WaterType.Reservoir => "Reservoir",
            WaterType.Estuary => "Estuary",
            WaterType.SwampMarsh => "Swamp/Marsh",
            WaterType.Canal => "Canal/Ditch",
            WaterType.Ocean => "Ocean",
            WaterType.Bay => "Bay",
            _ => waterType.ToString()
        };
    }

    /// <summary>
    /// Only PublicOnly and PrivateOnly get spaced labels, and WaterActivity below works the same
    /// way; any other value shows its bare member name.
    /// </summary>
    public static string GetName(this WaterAccess waterAccess)
    {
        return waterAccess switch
        {
            WaterAccess.PublicOnly => "Public Only",
            WaterAccess.PrivateOnly => "Private Only",
            _ => waterAccess.ToString()
        };
    }

    public static string GetName(this WaterActivity waterActivity)
    {
        return waterActivity switch
        {
            WaterActivity.CatchesOnly => "Catches Only",
            WaterActivity.NoCatches => "No Catches",
            _ => waterActivity.ToString()
        };
    }
}
