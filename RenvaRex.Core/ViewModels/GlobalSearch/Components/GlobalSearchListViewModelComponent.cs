/*
 * Runs a debounced global search list. Search waits on the debouncer, loads remote locations plus
 * a coordinate item parsed from the term, replaces Items and rebuilds or reselects Tags.
 * PaginateAsync appends the next page using the pagination token kept in the debouncer's shared
 * ListState, but only while that token is unchanged since the request began. A trailing loading
 * indicator stays while a non-blank next token exists. Item callbacks forward selections to the
 * two events.
 */
using System.Globalization;
using System.Linq;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Services.Timers.Debouncer;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.GlobalSearch.Data;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Searches.Utils;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Components;

public class GlobalSearchListViewModelComponent : IGlobalSearchListViewModelComponent
{
    public const int SEARCH_PAGE_SIZE = 20;

    /// <summary>
    /// Owns the ListState shared by Search and PaginateAsync; each turn reaches it through
    /// debounce.State, so both methods read and advance the same token.
    /// </summary>
    private readonly ITurnExecutorWithDebouncer<ListState> _debouncer;
    private readonly ILocationSearchListDataLoader _locationsSearchService;
    private readonly IGlobalSearchItemBuilder _itemsBuilder;
    private readonly ILocationConverter _locationConverter;
    private readonly ICurrentCoordinatesService _currentCoordinateService;
    
    public event AsyncEventHandler<GlobalSearchItemSelectedEventArgs>  OnShowDetailsSelected;
    public event AsyncEventHandler<GlobalSearchItemSelectedEventArgs>  OnItemSelected;
    
    public FAObservableCollection<IListItem> Items { get; } = new();
    
    public FAObservableCollection<TagListItem> Tags { get; } = new();
    
    public IMessageViewModelComponent MessageViewModelComponent { get; }
    
    public bool IsEmpty => Items.Count == 0;
    
    public GlobalSearchListViewModelComponent(
        ITurnExecutorFactory turnExecutorFactory, 
        ILocationSearchListDataLoader locationsSearchService, 
        IGlobalSearchItemBuilder globalSearchItemsBuilder,
        ILocationConverter locationConverter,
        ICurrentCoordinatesService currentCoordinateService)
    {
        _itemsBuilder = globalSearchItemsBuilder;
        _locationsSearchService = locationsSearchService;
        _locationConverter = locationConverter;
        _currentCoordinateService = currentCoordinateService;
        _debouncer = turnExecutorFactory.NewExecutorManagerWithDebouncer<ListState>();
    }

    public async Task PaginateAsync()
    {
        // Captured before waiting so CanPaginate can drop stale requests: two scrolls both see
        // token "A", the first advances it to "B", the second finds "A" != "B" and returns.
        string paginationOnRequest = _debouncer.CurrentState.PaginationToken;
        using var debounce = await _debouncer.RequestBuilder()
            .RunOnCurrentSessionAsync()
            .ConfigureAwait(false);
        
        var cancellationToken = debounce.CancellationToken;
        var state = debounce.State;

        // Also returns when no search has finished yet (Args null), there is no token, or the last
        // page was reached.
        if (cancellationToken.IsCancellationRequested || !CanPaginate(paginationOnRequest, state))
        {
            return;
        }
        
        var (data, _, nextPaginationToken) = await LoadData(state.Args, state.PaginationToken, cancellationToken);
        
        state.PaginationToken = nextPaginationToken;
        state.ExecutionEnded = HasEnded(nextPaginationToken);

        // The old indicator is removed before the page is appended and re-added only if more pages
        // remain, so it stays at the end of the list.
        await Items
            .BatchUpdate()
            .RemoveAll<IListItem, ILoadingIndicatorListItem>()
            .Add(data)
            .Add(GetLoadingIndicator(state.ExecutionEnded))
            .ApplyAsync(cancellationToken);
    }

    public async Task<IDisposable> Search(GlobalSearchArgs args, ExecutionTime executionTime, CancellationToken masterToken)
    {
        // Read before the debounced wait, so it still holds the previous search's args, which
        // decide whether a loading indicator is shown.
        var lastState = _debouncer.CurrentState;
        using var debounce = await _debouncer.RequestBuilder()
            .SetExecutionTime(executionTime)
            .SetExtraDelay(ProduceExtraDelay(args))
            .RunAsync(masterToken)
            .ConfigureAwait(false);
        
        // A superseded or cancelled search surfaces as OperationCanceledException to the caller
        // rather than returning quietly.
        debounce.CancellationToken.ThrowIfCancellationRequested();

        var cancellationToken = debounce.CancellationToken;
        var state = debounce.State;
        
        // With null tags this only reselects the existing tags for args.Tag, so the selection
        // changes before results arrive.
        await UpdateTagsAsync(args, null, cancellationToken);

        // When an existing term is only refined under the same tag, the old results stay visible
        // until Switch replaces them.
        if (string.IsNullOrWhiteSpace(lastState?.Args?.SearchTerm) || lastState?.Args?.Tag != args.Tag)
        {
            await Items
                .BatchUpdate()
                .RemoveAll<IListItem, ILoadingIndicatorListItem>()
                .InsertTop(new LoadingIndicatorListItem())
                .ApplyAsync(cancellationToken);
        }
        
        var (locationsData, tags, pagination) = await LoadData(
            args, 
            state.PaginationToken, 
            cancellationToken
        );

        // The locally parsed coordinate item, if any, is placed ahead of the remote results.
        var localData = CreateLocalItems(args);
        var allItems = new List<IListItem>();
        allItems.AddRange(localData);
        allItems.AddRange(locationsData);
        
        // Checked again before state is touched, so a superseded search cannot overwrite the token
        // or args of a newer one.
        cancellationToken.ThrowIfCancellationRequested();
        
        state.PaginationToken = pagination;
        state.ExecutionEnded = HasEnded(state.PaginationToken);
        
        // Set only after a load succeeds, which is what lets CanPaginate allow paging.
        state.Args = args;

        await UpdateTagsAsync(args, tags, cancellationToken);

        await Items
            .BatchUpdate()
            .Switch(allItems)
            .Add(GetLoadingIndicator(state.ExecutionEnded))
            .ApplyAsync(cancellationToken);

        state.ExecutionStarted = true;
        
        return debounce.Extend();
    }

    /// <summary>
    /// Tags are rebuilt only when no tag filter is active and the service returned tags; otherwise
    /// the current tags are just reselected. Returned ["PARKING","EV CHARGER"] become "All"
    /// (selected), "Parking", "Ev Charger".
    /// </summary>
    private async Task UpdateTagsAsync(GlobalSearchArgs args, IReadOnlyList<string> newTags, CancellationToken cancellationToken)
    {
        if (args.Tag == null && newTags != null)
        {
            // A fixed en-US TextInfo keeps casing independent of the current culture; lowercasing
            // first matters because ToTitleCase leaves all-caps words unchanged.
            var ti = new CultureInfo("en-US").TextInfo;
            
            var newTagsListItems = newTags
                .Select(t => new TagListItem
                {
                    Name = ti.ToTitleCase(t.ToLowerInvariant()),
                    OriginalValue = t
                })
                .ToList();

            // Its OriginalValue "ALL" matches the fallback used below when args.Tag is null, so
            // "All" is selected when no tag filter is set.
            newTagsListItems.Insert(0, new TagListItem()
            {
                Name = "All",
                Selected = true,
                OriginalValue = "ALL"
            });

            await Tags.SwitchToAsync(newTagsListItems, cancellationToken);
        }
        else if (Tags.Count > 0)
        {
            string selectedTag = args.Tag ?? "ALL";
            foreach (var tag in Tags)
            {
                bool isSelected = tag.OriginalValue == selectedTag;
                tag.Selected = isSelected;
            }
        }
    }

    /// <summary>
    /// Yields at most one item, and only when the search term parses as a coordinate; the distance
    /// is measured from args.MyLocation. This item gets only a select action, no details action.
    /// </summary>
    private IEnumerable<IListItem> CreateLocalItems(GlobalSearchArgs args)
    {
        var otherCoordinate = _locationConverter.Parse(args.SearchTerm);

        if (otherCoordinate != null)
        {
            double metres = _currentCoordinateService.CalculateDistance(otherCoordinate, args.MyLocation);
            
            yield return _itemsBuilder.BuildCoordinateItem(
                otherCoordinate, 
                metres,
                new SearchActionsBag(
                    ItemSelectedAsync,
                    null
                    ));
        }
    }

    /// <summary>
    /// The search items are a deferred Select, built by the builder when the sequence is
    /// enumerated; tags are copied to a list, or null when the service returned none.
    /// </summary>
    private async Task<(IEnumerable<IListItem> data, IReadOnlyList<string> tags, string pagination)> LoadData(
        GlobalSearchArgs args, 
        string pagination,
        CancellationToken cancellationToken
    )
    {
        cancellationToken.ThrowIfCancellationRequested();

        var (locationsResult, nextPaginationToken) = await _locationsSearchService.Search(args.SearchTerm, args.Tag, args.MapRegion, args.MyLocation, pagination, cancellationToken);
        
        cancellationToken.ThrowIfCancellationRequested();

        var actionsBag = new SearchActionsBag(ItemSelectedAsync, ShowDetailsAsync);
        
        var locationsData = locationsResult.Items.Select(c => _itemsBuilder.BuildSearchItem(c, actionsBag));

        return (locationsData, locationsResult.Tags?.ToList(), nextPaginationToken);
    }

    /// <summary>
    /// Returns quietly when nobody subscribes or the item carries no source item.
    /// </summary>
    private async Task ItemSelectedAsync(GlobalSearchListItemViewModel item)
    {
        if (OnItemSelected == null)
        {
            return;
        }

        if (item?.SourceItem == null)
        {
            return;
        }

        var args = new GlobalSearchItemSelectedEventArgs(item.SourceItem);
        
        await OnItemSelected(this, args);
    }

    private async Task ShowDetailsAsync(GlobalSearchListItemViewModel item)
    {
        if (OnShowDetailsSelected == null)
        {
            return;
        }
        
        if (item?.SourceItem == null)
        {
            return;
        }
        
        var args = new GlobalSearchItemSelectedEventArgs(item.SourceItem);
        
        await OnShowDetailsSelected(this, args);
    }

    /// <summary>
    /// Yields nothing once paging has ended, so the Add calls append no indicator.
    /// </summary>
    private static IEnumerable<IListItem> GetLoadingIndicator(bool ended)
    {
        if (!ended)
        {
            yield return new LoadingIndicatorListItem();
        }
    }

    private static bool CanPaginate(string paginationOnRequest, ListState state)
    {
        if (state.Args == null || state.PaginationToken == null || state.ExecutionEnded)
        {
            return false;
        }

        if (paginationOnRequest != state.PaginationToken)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only a non-blank term of one or two characters gets the extra 3-second delay: "ab" waits,
    /// while "abc" or "" do not.
    /// </summary>
    private static TimeSpan? ProduceExtraDelay(GlobalSearchArgs args)
    {
        if (string.IsNullOrWhiteSpace(args?.SearchTerm) || args?.SearchTerm?.Length >= 3)
        {
            return null;
        }
        
        return TimeSpan.FromSeconds(3);
    }

    /// <summary>
    /// A null or blank token marks the last page.
    /// </summary>
    private static bool HasEnded(string paginationToken) => string.IsNullOrWhiteSpace(paginationToken);

    
    /// <summary>
    /// Mutable state kept by the debouncer between turns.
    /// </summary>
    private class ListState : ITurnState
    {
        public bool ExecutionEnded { get; set; }
        public bool ExecutionStarted { get; set; }
        public string PaginationToken { get; set; }
        public GlobalSearchArgs Args { get; set; }
    }
}
