/*
 * Creates search mediators by resolving them from the MvvmCross IoC container and calling Init
 * with the view model, search component and message component. Both overloads follow these same
 * steps, so callers receive a mediator that is already initialized.
 */
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.TackleGear;
using RenvaRex.Core.ViewModels.TackleGear.Search;
using MvvmCross;

namespace RenvaRex.Core.ViewModels.Searches.Utils;

public class SearchMediatorFactory : ISearchMediatorFactory
{
    public ITackleGearSearchMediator Create(ITackleGearSearchableViewModel viewModel, ISearchViewModelComponentBase<TackleGearSearchMediator, TackleGearSearchArgs> searchComponent, IMessageViewModelComponent messageViewModelComponent)
    {
        // Whether this is a new instance or a shared one depends on how the interface is
        // registered in the container.
        ITackleGearSearchMediator mediator = Mvx.IoCProvider.Resolve<ITackleGearSearchMediator>();
        
        mediator.Init(viewModel, searchComponent, messageViewModelComponent);
        
        return mediator;
    }

    public ITackleGearManufacturerSearchMediator Create(ISearchableViewModelForMediator viewModel, ITackleGearManufacturerSearchComponent searchComponent, IMessageViewModelComponent messageViewModelComponent)
    {
        ITackleGearManufacturerSearchMediator mediator = Mvx.IoCProvider.Resolve<ITackleGearManufacturerSearchMediator>();
        
        mediator.Init(viewModel, searchComponent, messageViewModelComponent);
        
        return mediator;
    }
}
