/*
 * Manufacturer search mediator over IFAItem results. Init wires in the view model, search
 * component and message component, a filter callback can adjust search args, and a command adds a
 * missing brand.
 */
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Utils;
using MvvmCross.Commands;
using System;

namespace RenvaRex.Core.ViewModels.TackleGear.Search;

public interface ITackleGearManufacturerSearchMediator : ISearchMediator<IFAItem>
{
    void Init(
        ISearchableViewModelForMediator viewModel,
        ITackleGearManufacturerSearchComponent searchComponent,
        IMessageViewModelComponent messageViewModelComponent);

    /// <summary>
    /// Despite its name, args is a callback that receives TackleGearSearchArgs, not the args
    /// themselves.
    /// </summary>
    void SetSearchDelayedArgsFilter(Action<TackleGearSearchArgs> args);

    IMvxAsyncCommand AddMissingBrandCommand { get; }
}
