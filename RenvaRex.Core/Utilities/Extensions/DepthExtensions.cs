using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Profile;

namespace RenvaRex.Core.Utilities.Extensions;

public static class DepthExtensions
{
    /// <summary>
    /// A depth stored in meters, in the user's depth unit with one decimal, e.g. "12.5 ft"; null
    /// when there is no depth.
    /// </summary>
    public static string ToFormattedDepth(this double? depthInMeters, IPreferencesModel preferences) =>
        depthInMeters.HasValue ? new DepthConverter().GetString(preferences.DepthUnit.Id, depthInMeters.Value) : null;
}
