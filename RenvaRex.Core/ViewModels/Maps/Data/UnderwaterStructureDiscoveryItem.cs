/*
 * An underwater structure entry, with its depth kept as text and a review summary.
 */
using RenvaRex.Core.Models.Reviews;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class UnderwaterStructureDiscoveryItem : DiscoveryItem
{
    public string Depth { get; set; }
    public ReviewSummary ReviewSummary { get; set; }
}
