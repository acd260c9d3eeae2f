/*
 * Contract for a records filter component that holds an observable item list and supports paging,
 * clearing and searching, each asynchronous.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services.Timers;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Records.Helpers;

public interface IRecordsFiltersViewModelComponent
{
    FAObservableCollection<IListItem> Items { get; }

    Task PaginateAsync();

    Task ClearAsync(CancellationToken masterToken);

    /// <summary>
    /// executionTime picks the Debouncer timing for this search, and masterToken lets the caller
    /// cancel the work.
    /// </summary>
    Task Search(RecordsSearchArgs args, Debouncer.ExecutionTime executionTime, CancellationToken masterToken);
}
