/*
 * Shows the tackle gear recent searches in the mediator's shared search list and lets each row
 * remove itself. Initialize must run first, because building and removing both go through the
 * mediator's SearchItems. BuildRecentlyUsedAsync replaces the list with a "Recent" header plus
 * built rows, and keeps the fetched entries, which GetRecent and GetResult then search. A row's
 * remove command deletes the matching entry from the manager, then removes its row from the list.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.Searches.Items;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.TackleGear.Search;

public class RecentlyUsedTackleGearComponent : IRecentlyUsedTackleGearComponent
{
    private readonly ITackleGearListItemBuilder _listItemBuilder;
    private readonly ISearchRecentlyUsedManager _recentlyUsedManager;
    private TackleGearSearchMediator _gearSearchMediator;
    private IList<RecentlyUsedSearch<GearSummary>> _recentlyUsedSearchs;

    public RecentlyUsedTackleGearComponent(ISearchRecentlyUsedManager recentlyUsedManger, ITackleGearListItemBuilder listItemBuilder)
    {
        _listItemBuilder = listItemBuilder;
        _recentlyUsedManager = recentlyUsedManger;

        // One command instance is shared by every built row, and the item it receives is what
        // identifies the entry to remove.
        _removeItemCommand = new FAMvxAsyncCommand<ISearchResultItem>(i => RemoveRecentlyUsed(i));
    }

    public IEnumerable<RecentlyUsedSearch<GearSummary>> RecentlyUsedSearchs => _recentlyUsedSearchs;

    private IMvxCommand<ISearchResultItem> _removeItemCommand { get; }

    public virtual void Initialize(TackleGearSearchMediator gearSearchMediator)
    {
        _gearSearchMediator = gearSearchMediator ?? throw new ArgumentNullException(nameof(gearSearchMediator));
    }

    public async Task BuildRecentlyUsedAsync(CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return;

        // The list is cleared even when nothing is added afterwards, so old rows disappear when no
        // recent searches remain.
        await _gearSearchMediator.SearchItems.ClearAsync(cancellationToken);

        var searchResultItems = new List<ISearchResultItem>();

        // The fetched entries are kept so that later lookups by id search the same set that was
        // displayed.
        _recentlyUsedSearchs = _recentlyUsedManager.Get<GearSummary>(SearchType.TackleGearSearch, 30);

        if (_recentlyUsedSearchs?.Count > 0)
        {
            var recentlyUsedItems = _recentlyUsedSearchs
                .Where(c => c.CanBeBuiltIntoDataItemOfResultType<GearSummary>())
                .Select(c => _listItemBuilder.BuildDataItem(c, _removeItemCommand));
            // The header is added whenever any entry was fetched, even if the filter above drops
            // every one of them.
            searchResultItems.Add(new TackleGearHeaderItemViewModel(Strings.Recent));
            searchResultItems.AddRange(recentlyUsedItems);
        }

        await _gearSearchMediator.SearchItems.AddRangeAsync(searchResultItems, cancellationToken);
    }

    public RecentlyUsedSearch<GearSummary> GetRecent(string id)
    {
        // Either field can match, because term rows are identified by their search term and gear
        // rows by their result id; the first match wins.
        return RecentlyUsedSearchs?.FirstOrDefault(g => g.SearchTerm == id || g.Result?.Id == id);
    }

    public GearSummary GetResult(string id)
    {
        return RecentlyUsedSearchs?.FirstOrDefault(g => g.Result?.Id == id)?.Result;
    }

    private async Task RemoveRecentlyUsed(ISearchResultItem item)
    {
        var id = GetItemId(item);
        var recent = GetRecent(id);
        // Only a found entry leads to removal from both the manager and the displayed list; an
        // unmatched item changes nothing.
        if (recent is not null)
        {
            _recentlyUsedManager.Remove(SearchType.TackleGearSearch, recent);
            await _gearSearchMediator.SearchItems.RemoveItemsAsync(s => HasSearchItemSameId(s, id), CancellationToken.None);
        }
    }

    public static string GetItemId(ISearchResultItem item) => item switch
    {
        GearSummaryItemViewModel itemViewModel => itemViewModel.Id,
        RecentlyUsedSearchTermItemViewModel searchItemViewModel => searchItemViewModel.SearchTerm,
        _ => null
    };

    public static bool HasSearchItemSameId(ISearchResultItem searchItem, string id)
    {
        // Gear rows are compared by their summary's id and term rows by their search term; any
        // other item type never matches.
        if (searchItem is GearSummaryItemViewModel itemViewModel && itemViewModel.GearSummary.Id == id)
            return true;
        if (searchItem is RecentlyUsedSearchTermItemViewModel searchItemViewModel && searchItemViewModel.SearchTerm == id)
            return true;

        return false;
    }
}
