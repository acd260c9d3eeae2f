/*
 * Contract for recently used tackle gear. Initialize takes the TackleGearSearchMediator and
 * BuildRecentlyUsedAsync builds the entries. Lookups by id return either the RecentlyUsedSearch
 * wrapper or the bare GearSummary.
 */
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Utilities.Preferences;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.TackleGear.Search;

public interface IRecentlyUsedTackleGearComponent
{
    RecentlyUsedSearch<GearSummary> GetRecent(string id);

    GearSummary GetResult(string id);

    void Initialize(TackleGearSearchMediator gearSearchMediator);

    Task BuildRecentlyUsedAsync(CancellationToken cancellationToken);
}
