/*
 * Loads Giphy GIFs or stickers into Items as Media rows, trending when there is no term and
 * searched otherwise. Each first-page load cancels the previous request through a token source
 * linked to the caller's token, then resets the feed, query and offset. PaginateAsync reuses that
 * source, so later pages follow the latest query and stop once it is cancelled. The offset and the
 * end flag advance from each response's pagination.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.Services.Imaging.Giphy;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

/// <summary>
/// GIFs or stickers from Giphy, trending or found by a term, as media rows. A delayed search waits
/// a moment and gives way to a newer one; paging goes on from the last page of the same query.
/// </summary>
public class GiphySearchViewModelComponent : IGiphySearchViewModelComponent
{
    /// <summary>
    /// Wait before a delayed search; a newer call made within it cancels the older one.
    /// </summary>
    private static readonly TimeSpan SearchDelay = TimeSpan.FromMilliseconds(400);
    private const int PageSize = 25;

    private readonly IGiphyService _giphyService;

    private CancellationTokenSource _requestCancellationTokenSource;
    private GiphyFeed _feed;
    private string _query;
    private int _nextOffset;
    /// <summary>
    /// Set once a page comes back empty or the offset reaches the reported total; it stops further
    /// paging.
    /// </summary>
    private bool _reachedEnd;

    public GiphySearchViewModelComponent(IGiphyService giphyService)
    {
        _giphyService = giphyService;
    }

    public FAObservableCollection<IListItem> Items { get; } = new FAObservableCollection<IListItem>();

    public Task LoadTrendingAsync(GiphyFeed feed, CancellationToken masterToken)
        => LoadFirstPageAsync(feed, null, TimeSpan.Zero, masterToken);

    public Task Search(GiphySearchArgs args, Debouncer.ExecutionTime executionTime, CancellationToken masterToken)
        => LoadFirstPageAsync(args?.Feed ?? GiphyFeed.GIF, args?.SearchTerm, executionTime == Debouncer.ExecutionTime.Delayed ? SearchDelay : TimeSpan.Zero, masterToken);

    public async Task Clear(CancellationToken aliveToken)
    {
        // After Clear the current token is cancelled, so paging does nothing until a new first
        // page is loaded.
        _requestCancellationTokenSource?.Cancel();
        _nextOffset = 0;
        _reachedEnd = false;
        await Items.ClearAsync(aliveToken);
    }

    public async Task PaginateAsync()
    {
        var cancellationToken = _requestCancellationTokenSource?.Token ?? CancellationToken.None;
        // Paging before any first load uses CancellationToken.None.
        if (_reachedEnd || cancellationToken.IsCancellationRequested)
        {
            return;
        }

        var page = await LoadPageAsync(cancellationToken);
        // A newer query may have cancelled this request while it ran; its page is then dropped.
        if (!cancellationToken.IsCancellationRequested)
        {
            await Items.AddRangeAsync(page, cancellationToken);
        }
    }

    private async Task LoadFirstPageAsync(GiphyFeed feed, string query, TimeSpan delay, CancellationToken masterToken)
    {
        // The previous request is cancelled so its results are never shown over this one.
        _requestCancellationTokenSource?.Cancel();
        _requestCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(masterToken);
        var cancellationToken = _requestCancellationTokenSource.Token;

        if (delay > TimeSpan.Zero)
        {
            // When a newer call cancels this token, Task.Delay throws and this search ends before
            // it touches the shared state.
            await Task.Delay(delay, cancellationToken);
        }

        _feed = feed;
        // A blank or whitespace term means trending; any other term is trimmed.
        _query = string.IsNullOrWhiteSpace(query) ? null : query.Trim();
        _nextOffset = 0;
        _reachedEnd = false;

        var page = await LoadPageAsync(cancellationToken);
        if (!cancellationToken.IsCancellationRequested)
        {
            await Items.SwitchToAsync(page, cancellationToken);
        }
    }

    private async Task<List<IListItem>> LoadPageAsync(CancellationToken cancellationToken)
    {
        GiphySearchResult result;
        if (_query == null)
        {
            var parameter = new TrendingParameter { Offset = _nextOffset, Limit = PageSize };
            result = _feed == GiphyFeed.Stickers
                ? await _giphyService.TrendingStickersAsync(parameter, cancellationToken)
                : await _giphyService.TrendingGifsAsync(parameter, cancellationToken);
        }
        else
        {
            var parameter = new SearchParameter { Query = _query, Offset = _nextOffset, Limit = PageSize };
            result = _feed == GiphyFeed.Stickers
                ? await _giphyService.StickerSearchAsync(parameter, cancellationToken)
                : await _giphyService.GifSearchAsync(parameter, cancellationToken);
        }

        var data = result?.Data ?? new List<GiphyMedia>();
        var pagination = result?.Pagination;
        // The next offset is the response's offset plus its count, falling back to the current
        // offset and the number of items received: offset 25 with count 25 gives 50.
        _nextOffset = (pagination?.Offset ?? _nextOffset) + (pagination?.Count ?? data.Count);
        // With a total of 60, the page at offset 50 with 10 items gives 60, which ends paging.
        _reachedEnd = data.Count == 0 || (pagination != null && _nextOffset >= pagination.TotalCount);

        // Entries without an id are dropped after the offset is computed, so paging still moves by
        // the full page.
        return data
            .Where(g => !string.IsNullOrEmpty(g?.Id))
            .Select(g => (IListItem)new Media { Id = g.Id, Type = MediaTypes.Giphy, GiphyMediaMetadata = new GiphyMediaMetadata(g) })
            .ToList();
    }
}
