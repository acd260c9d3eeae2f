/*
 * A landing list for global search that exposes Items and loads its data under a cancellation
 * token. It raises async events when a term, an item, or an item's details are selected.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.ViewModels.GlobalSearch.Data;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Components;

public interface IGlobalSearchLandingListViewModelComponent
{
    event AsyncEventHandler<GlobalSearchTermSelectedEventArgs> OnTermSelected;
    event AsyncEventHandler<GlobalSearchItemSelectedEventArgs> OnItemSelected;
    event AsyncEventHandler<GlobalSearchItemSelectedEventArgs> OnShowDetailsSelected;
    FAObservableCollection<IListItem> Items { get; }

    Task LoadDataAsync(CancellationToken cancellationToken);
}
