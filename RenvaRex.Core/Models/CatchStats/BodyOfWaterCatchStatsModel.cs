using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// Catch statistics for one body of water, with where it is and how far away.
    /// </summary>
    public class BodyOfWaterCatchStatsModel : CatchStatsModel
    {
        public LocationInfo LocationInfo { get; set; }
        public float? Distance { get; set; }
    }
}
