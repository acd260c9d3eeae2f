/*
 * Product search mediator over ISearchResultItem results. It adds category tags with a selection
 * command and commands to add a gear summary to the tackle box or add custom gear. It also turns a
 * TackleGearSearchResultItem into a list item. Init wires in an ITackleGearSearchableViewModel, a
 * search component and a message component. BuildCurrentProduct is also declared on that view
 * model contract.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Searches.Items;
using RenvaRex.Core.ViewModels.Searches.Utils;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using MvvmCross.Commands;
using System;

namespace RenvaRex.Core.ViewModels.TackleGear.Search;

public interface ITackleGearSearchMediator : ISearchMediator<ISearchResultItem>
{
    FAObservableCollection<TackleGearCategoryTag> Categories { get; }

    IMvxAsyncCommand<TackleGearCategoryTag> CategorySelectedCommand { get; }

    IMvxCommand<GearSummaryItemViewModel> AddToMyTackleBoxCommand { get; }

    IMvxAsyncCommand AddCustomTackleGearCommand { get; }

    void Init(
        ITackleGearSearchableViewModel viewModel,
        ISearchViewModelComponentBase<TackleGearSearchMediator, TackleGearSearchArgs> searchComponent,
        IMessageViewModelComponent messageViewModelComponent);

    ISearchResultItem BuildSearchResultItem(TackleGearSearchResultItem searchResult);

    void SetSearchDelayedArgsFilter(Action<TackleGearSearchArgs> argsFilter);

    TackleGearProduct BuildCurrentProduct();
}
