using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// Statistics for one waypoint type.
    /// </summary>
    public class WaypointCatchStatsModel : CatchStatsModel
    {
        public WaypointType? Type { get; set; }
    }
}
