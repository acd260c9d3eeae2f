/*
 * Location search component typed to LocationSearchListViewModelComponent and MapSearchArgs. It
 * exposes its results as a MapSearchModel list, finds a result's index by id and reacts to review
 * messages.
 */
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Searches.Data;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using System.Collections.Generic;

namespace RenvaRex.Core.ViewModels.Searches.Components;

public interface ISearchLocationsComponent : ISearchViewModelComponent<LocationSearchListViewModelComponent, MapSearchArgs>
{
    IList<MapSearchModel> SearchResult { get; }

    int IndexOf(string id);

    void OnReviewMessage(ReviewMessage message);
}
