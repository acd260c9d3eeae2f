/*
 * A discover list entry for an access point, adding a review summary to the shared fields.
 */
using RenvaRex.Core.Models.Reviews;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class AccessPointDiscoveryItem : DiscoveryItem
{
    public ReviewSummary ReviewSummary { get; set; }
}
