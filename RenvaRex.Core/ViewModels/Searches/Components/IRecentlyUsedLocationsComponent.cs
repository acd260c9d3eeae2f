/*
 * Contract for the recently used part of a location search. Initialize receives the list component
 * and BuildRecentlyUsedAsync builds the entries. Lookups by id return either the
 * RecentlyUsedSearch wrapper or the bare MapSearchModel.
 */
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Searches.Components;

public interface IRecentlyUsedLocationsComponent
{
    RecentlyUsedSearch<MapSearchModel> GetRecent(string id);

    MapSearchModel GetResult(string id);

    void Initialize(ILocationSearchListViewModelComponent viewModel);

    Task BuildRecentlyUsedAsync(CancellationToken cancellationToken);
}
