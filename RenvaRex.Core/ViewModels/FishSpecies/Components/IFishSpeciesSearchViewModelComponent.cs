/*
 * A search component for fish species list view models that can also return a summary model by its
 * id.
 */
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.FishSpecies.Components;

public interface IFishSpeciesSearchViewModelComponent : ISearchViewModelComponent<FishSpeciesBaseListViewModel, SearchArgs>
{
    FishSpeciesSummaryModel GetModelById(string id);
}
