/*
 * Factory contract that creates a tackle gear search mediator and a manufacturer search mediator,
 * each from a view model, a search component and a message component.
 */
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.TackleGear;
using RenvaRex.Core.ViewModels.TackleGear.Search;

namespace RenvaRex.Core.ViewModels.Searches.Utils;

public interface ISearchMediatorFactory
{
    ITackleGearSearchMediator Create(
        ITackleGearSearchableViewModel viewModel,
        ISearchViewModelComponentBase<TackleGearSearchMediator, TackleGearSearchArgs> searchComponent,
        IMessageViewModelComponent messageViewModelComponent);

    /// <summary>
    /// This overload takes the base ISearchableViewModelForMediator, which
    /// ITackleGearSearchableViewModel extends.
    /// </summary>
    ITackleGearManufacturerSearchMediator Create(
        ISearchableViewModelForMediator viewModel,
        ITackleGearManufacturerSearchComponent searchComponent,
        IMessageViewModelComponent messageViewModelComponent);
}
