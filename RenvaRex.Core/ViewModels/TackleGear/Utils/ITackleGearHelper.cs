/*
 * Helper contract for adding gear to the recently used list, with an optional search term, and for
 * asynchronously adding an item to or removing it from the tackle box.
 */
using RenvaRex.Core.Models.TackleGear;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils;

public interface ITackleGearHelper
{
    void AddToRecentlyUsed(GearSummary gearSummary, string searchTerm = null);

    Task AddRemoveToMyTackleBoxAsync(GearSummaryItemViewModel item, string searchTerm, CancellationToken cancellationToken);
}
