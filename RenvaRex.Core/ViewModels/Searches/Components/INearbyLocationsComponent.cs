/*
 * Contract for the nearby-locations part of a location search. It is initialized with the owning
 * LocationSearchListViewModelComponent, builds its results asynchronously, looks a result up by id
 * and reacts to review messages.
 */
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Searches.Components;

public interface INearbyLocationsComponent
{
    void Initialize(LocationSearchListViewModelComponent mapSearchViewModel);

    Task BuildNearbyAsync(CancellationToken cancellationToken, bool willShow = false);

    IReadonlyEntity GetResult(string id);

    void OnReviewMessage(ReviewMessage message);
}
