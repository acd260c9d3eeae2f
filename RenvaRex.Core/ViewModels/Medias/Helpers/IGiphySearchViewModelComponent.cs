/*
 * Declares the Giphy search component. Trending items load per feed, and searches pass a Debouncer
 * execution time. Results are exposed through an observable Items collection that PaginateAsync
 * extends.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services.Timers;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public interface IGiphySearchViewModelComponent
{
    FAObservableCollection<IListItem> Items { get; }
    Task LoadTrendingAsync(GiphyFeed feed, CancellationToken masterToken);
    Task Search(GiphySearchArgs args, Debouncer.ExecutionTime executionTime, CancellationToken masterToken);
    Task Clear(CancellationToken aliveToken);
    Task PaginateAsync();
}
