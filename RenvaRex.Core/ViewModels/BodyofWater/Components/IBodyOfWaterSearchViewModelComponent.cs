/*
 * Search component for body-of-water lists that takes SearchArgs and looks up a body-of-water
 * summary by id.
 */
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.BodyofWater.Components;

public interface IBodyOfWaterSearchViewModelComponent : ISearchViewModelComponent<BaseBodyOfWaterListViewModel, SearchArgs>
{
    BodyOfWaterSummaryModel GetModelById(string id);
}
