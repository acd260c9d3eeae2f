/*
 * A catch statistics list component that takes its parameters through Prepare, then reloads, pages
 * or reacts to highlight changes, and exposes its rows as an observable collection.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.ViewModels.CatchStats.Helpers;

public interface ICatchStatsListViewModelComponent
{
    void Prepare(CatchStatsListComponentParameters parameters);
    Task ReloadListAsync(bool shouldClear, CancellationToken masterToken);
    Task PageListAsync();
    Task HighlightChangedAsync();
    FAObservableCollection<IListItem> Items { get; }
}
