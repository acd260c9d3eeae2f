/*
 * Product search component typed to TackleGearSearchMediator and TackleGearSearchArgs, with a flag
 * telling whether there are gear products.
 */
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.TackleGear.Search;

public interface ITackleGearProductSearchViewModelComponent : ISearchViewModelComponentBase<TackleGearSearchMediator, TackleGearSearchArgs>
{
    bool HasGearProducts { get; }
}
