/*
 * Keeps the Items collection of stats rows in step with paged results from an ICatchStatsStrategy.
 * Prepare must run first to supply the strategy, query, loading callback and commands.
 * ReloadListAsync starts a new executor session and either clears Items first or merges the first
 * page into the existing rows. PageListAsync then adds the next page in the current session. Each
 * load gets its ListState and cancellation token by requesting a turn from the executor manager.
 * HighlightChangedAsync refreshes only the rows whose highlight flags changed.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.CatchStats.Data;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.CatchStats.Helpers;

public interface ICatchStatsListViewModelComponent
{
    public FAObservableCollection<IListItem> Items { get; }
    public void Prepare(CatchStatsListComponentParameters parameters);
    public Task HighlightChangedAsync();
    public Task ReloadListAsync(bool shouldClearList, CancellationToken masterToken);
    public Task PageListAsync();
}

/// <summary>
/// Inputs handed to Prepare; the two commands and the title are attached to identified rows in
/// BuildItems.
/// </summary>
public class CatchStatsListComponentParameters
{
    public ICatchStatsStrategy CatchStatsStrategy { get; set; }
    public CatchStatsViewModelComponent.QueryParameters Query { get; set; }
    public Func<bool, Task> LoadingChangedCallback { get; set; }
    public IMvxCommand<IListItem> BadgeCommand { get; set; }
    public IMvxCommand<IListItem> ActionCommand { get; set; }
    public string ActionCommandTitle { get; set; }
}

public class CatchStatsListViewModelComponent : ICatchStatsListViewModelComponent
{
    private readonly ICatchStatsListItemsBuilder _listItemsBuilder;
    private ICatchStatsStrategy _strategy;
    private readonly TurnExecutorManager<ListState> _executorManager;
    private CatchStatsViewModelComponent.QueryParameters _query;
    private Func<bool, Task> _loadingChangedCallback;

    public FAObservableCollection<IListItem> Items { get; } = new();

    public CatchStatsListViewModelComponent(ICatchStatsListItemsBuilder listItemsBuilder, ITurnExecutorFactory turnExecutorFactory)
    {
        _listItemsBuilder = listItemsBuilder;
        _executorManager = turnExecutorFactory.NewExecutorManager<ListState>();
    }

    #region Commands
    private IMvxCommand<IListItem> _badgeCommand;
    private IMvxCommand<IListItem> _actionCommand;
    private string _actionCommandTitle;
    #endregion Commands

    public void Prepare(CatchStatsListComponentParameters parameters)
    {
        _strategy = parameters.CatchStatsStrategy;
        _query = parameters.Query;
        _loadingChangedCallback = parameters.LoadingChangedCallback;
        _badgeCommand = parameters.BadgeCommand;
        _actionCommand = parameters.ActionCommand;
        _actionCommandTitle = parameters.ActionCommandTitle;
    }
    /// <summary>
    /// Uses the current session's token, so a highlight refresh is tied to the running session.
    /// </summary>
    public async Task HighlightChangedAsync() => await HighlightChangedAsync(_executorManager.Current.CancellationToken);

    /// <summary>
    /// With shouldClearList, Items is emptied during session initialization and the loading
    /// callback is given true. Otherwise the existing rows stay and, while ExecutionStarted is
    /// still false, the first page is merged into them through Switch.
    /// </summary>
    public async Task ReloadListAsync(bool shouldClearList, CancellationToken masterToken)
    {
        var executor = _executorManager.NewSession(masterToken);
        if (shouldClearList)
        {
            await executor.Initialize(InitializeList);
            await _loadingChangedCallback(true);
        }
        else
        {
            await executor.Initialize(null);
        }

        using var result = await executor.RequestTurnAsync();
        await ProduceNextListPage(result.State, result.CancellationToken);
    }

    public async Task PageListAsync()
    {
        // Captured before waiting so that a different token after the wait can be detected.
        var paginationOnRequest = _executorManager.Current.CurrentState.PaginationToken;
        using var result = await _executorManager.Current.RequestTurnAsync();
        if (result.State.PaginationToken != paginationOnRequest)
        {
            return; // Because there has been clear while we were waiting
        }

        await ProduceNextListPage(result.State, result.CancellationToken);
    }

    private async Task InitializeList(ListState state, CancellationToken cancellationToken)
    {
        await Items.ClearAsync(cancellationToken);
        // Marks the state so the first page is appended to the now-empty list instead of being
        // merged against it.
        state.ExecutionStarted = true;
    }

    /// <summary>
    /// Fetches one page per call. Once a null pagination token arrives, ExecutionEnded stops
    /// further fetches and no trailing loading row is added.
    /// </summary>
    private async Task ProduceNextListPage(ListState state, CancellationToken cancellationToken)
    {
        if (state.ExecutionEnded)
        {
            return;
        }

        var (page, newPaginationToken) = await _strategy.GetStats(
                state.PaginationToken,
                _query.Dimension,
                _query.ListOrderBy,
                _query.HighlightsAndFilters,
                cancellationToken
            );
        // Checked right after the await so that a cancelled session writes nothing to the state or
        // to Items.
        cancellationToken.ThrowIfCancellationRequested();

        state.PaginationToken = newPaginationToken;
        state.ExecutionEnded = newPaginationToken == null;

        // avoid possibility of multiple enumeration
        var transformedPage = BuildItems(page, state).ToList();
        await _loadingChangedCallback(false);

        // After a clearing reload or an earlier page, the old loading row is removed and the page
        // is appended. Otherwise Switch is given the page with two tests: an identity test (same
        // Id, or headers with the same Name) and a change test (a different highlight count, total
        // count or disabled flag).
        if (state.ExecutionStarted)
        {
            await Items
                .BatchUpdate()
                .RemoveAll(Items.ItemPositionOfType<IListItem, ILoadingIndicatorListItem>())
                .Add(Items.AppendPosition(), transformedPage)
                .ApplyAsync(cancellationToken);
        }
        else
        {
            await Items
                .BatchUpdate()
                .Switch(transformedPage, static (a, b) =>
                    (a is IId aId && b is IId bId && aId.Id == bId.Id) ||
                    (a is IHeaderListItem aHeader && b is IHeaderListItem bHeader && aHeader.Name == bHeader.Name),
                    static (a, b) =>
                    (a as ICatchStatsListItem)?.HighlightCount != (b as ICatchStatsListItem)?.HighlightCount ||
                    (a as ICatchStatsListItem)?.TotalCount != (b as ICatchStatsListItem)?.TotalCount ||
                    (a as ICatchStatsListItem)?.IsDisabled != (b as ICatchStatsListItem)?.IsDisabled)
                .ApplyAsync(cancellationToken);
        }

        // From here on, pages fetched by PageListAsync are appended.
        state.ExecutionStarted = true;
    }

    /// <summary>
    /// Re-evaluates only existing ICatchStatsListItem rows. The positions of rows whose IsSelected
    /// or IsDisabled flipped are collected as refreshes and applied together.
    /// </summary>
    private async Task HighlightChangedAsync(CancellationToken cancellationToken)
    {
        var changes = Items.BatchUpdate();

        foreach (var item in Items.OfType<ICatchStatsListItem>())
        {
            if (_listItemsBuilder.ApplyHighlight(_query.HighlightsAndFilters.Highlights, item, _query.Dimension))
            {
                changes.ItemRefreshed(Items.ItemPosition(item));
            }
        }

        await changes.ApplyAsync(cancellationToken);
    }

    /// <summary>
    /// Lazy iterator that also writes LastGear into the state through BuildGearItemHeaderIfNeeded.
    /// A second enumeration would therefore start from a different LastGear and could emit
    /// different headers, which is why the caller materializes it.
    /// </summary>
    private IEnumerable<IListItem> BuildItems(IReadOnlyList<CatchStatsModel> models, ListState state)
    {
        foreach (var model in models)
        {
            if (_listItemsBuilder.BuildGearItemHeaderIfNeeded(model, state) is { } header)
            {
                yield return header;
            }

            var item = _listItemsBuilder.BuildListItem(model, _query.HighlightsAndFilters.Highlights, _query.Dimension);

            // Only known rows that identify an entity type get commands; button rows also receive
            // the action command and its title.
            if(!item.IsUnknown && item is IIdentifiableEntityType)
            {
                if(item is IButtonListItem butionItem)
                {
                    butionItem.Command = _actionCommand;
                    butionItem.CommandTitle = _actionCommandTitle;
                }

                item.ShowDetailsCommand = _badgeCommand;
            }

            yield return item;
        }

        // A trailing loading row signals that more pages exist; it is removed when the next page
        // is appended.
        if (!state.ExecutionEnded)
        {
            yield return new LoadingIndicatorListItem();
        }
    }

    /// <summary>
    /// Per-session state shared by the turns: the pagination token, the start and end flags, and
    /// the last gear model used to group headers.
    /// </summary>
    public class ListState : ITurnState, IStateWithGear
    {
        public bool ExecutionEnded { get; set; }
        public bool ExecutionStarted { get; set; }
        public string PaginationToken { get; set; }
        public TackleGearCatchStatsModel LastGear { get; set; }
    }
}
