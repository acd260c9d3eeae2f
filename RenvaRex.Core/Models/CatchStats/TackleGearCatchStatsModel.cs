using System.Collections.Generic;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// Catch statistics for one gear product, with its category id and the stores selling it.
    /// </summary>
    public class TackleGearCatchStatsModel : CatchStatsModel
    {
        public int Category { get; set; }
        public IReadOnlyList<Seller> Stores { get; set; }
    }
}
