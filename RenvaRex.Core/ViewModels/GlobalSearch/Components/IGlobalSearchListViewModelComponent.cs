/*
 * A results list for global search. Search runs a query from GlobalSearchArgs at a given
 * ExecutionTime under a master token and returns an IDisposable, and PaginateAsync fetches the
 * next page. Items, Tags and IsEmpty expose what was found, and async events report item and
 * detail selections.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services.Timers.Debouncer;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.GlobalSearch.Data;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Components;

public interface IGlobalSearchListViewModelComponent
{
    bool IsEmpty { get; }
    FAObservableCollection<IListItem> Items { get; }
    FAObservableCollection<TagListItem> Tags { get; }
    event AsyncEventHandler<GlobalSearchItemSelectedEventArgs> OnItemSelected;
    event AsyncEventHandler<GlobalSearchItemSelectedEventArgs> OnShowDetailsSelected;
    Task<IDisposable> Search(GlobalSearchArgs args, ExecutionTime executionTime, CancellationToken masterToken);

    Task PaginateAsync();
}
