/*
 * Link back from the location search list to its host, which supplies an alive token, shows
 * details for an entity and can modify the MapSearchArgs passed to it.
 */
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.ViewModels.Searches.Data;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Searches.ViewModelComponents;

public interface ILocationSearchViewModelLink
{
    CancellationToken AliveToken { get; }

    Task ShowDetails(IReadonlyEntity mapItem);

    void ModifySearchArgs(MapSearchArgs args);
}
