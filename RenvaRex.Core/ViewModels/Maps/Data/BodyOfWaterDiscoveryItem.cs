/*
 * A discover list entry for a body of water, with a catch count and a review summary.
 */
using RenvaRex.Core.Models.Reviews;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class BodyOfWaterDiscoveryItem : DiscoveryItem
{
    public int? CatchesCount { get; set; }
    public ReviewSummary ReviewSummary { get; set; }
}
