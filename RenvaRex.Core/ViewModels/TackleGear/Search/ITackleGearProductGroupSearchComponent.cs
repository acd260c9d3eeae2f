using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.TackleGear.Search;

/// <summary>
/// Searches the product groups of one manufacturer within a gear category.
/// </summary>
public interface ITackleGearProductGroupSearchComponent : ISearchViewModelComponentBase<TackleGearProductGroupViewModel, TackleGearSearchArgs>
{
}
