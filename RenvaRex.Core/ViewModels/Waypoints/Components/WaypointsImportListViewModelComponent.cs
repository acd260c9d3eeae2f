/*
 * Keeps a waypoint import list. Prepare builds every payload into a list item once, Search filters
 * those items by a debounced term into the observable Items, and the toggle methods change
 * selection and refresh rows. Prepare must run before Search or SelectedItems, because the full
 * item list is unset until then.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Lists.Items.Posts;
using RenvaRex.Core.Models.Waypoints;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Services.Timers.Debouncer;
using RenvaRex.Core.ViewModels.Galleries.Data;
using System.Globalization;
using System.Text.RegularExpressions;

namespace RenvaRex.Core.ViewModels.Waypoints.Components;

public class WaypointsImportListViewModelComponent : IWaypointsImportListViewModelComponent
{
    /// <summary>
    /// Reads from every prepared item, not only the filtered ones, so selections hidden by the
    /// current search still count, and items without a SourceItem are dropped.
    /// </summary>
    public IEnumerable<WaypointPostPayload> SelectedItems =>
        _allItems
            .OfType<WaypointImportListItem>()
            .Select(c => new { c, source = c.SourceItem })
            .Where(a => a.c?.IsSelected == true && a.source != null)
            .Select(a => a.source!);
    public int SelectedCount => SelectedItems.Count();
    public bool HasSelectedAll { get; private set; }
    public string? SearchTerm { get; private set; }
    public FAObservableCollection<IListItem> Items { get; } = new();

    private readonly IWaypointsListBuilder _listItemsBuilder;
    private readonly ITurnExecutorWithDebouncer<ListState> _debouncer;
    private IReadOnlyList<IListItem> _allItems = null!;
    /// <summary>
    /// Captured once when the type is first used, so later changes to the current UI culture do not
    /// affect matching.
    /// </summary>
    private static readonly CultureInfo _cultureInfo = CultureInfo.CurrentUICulture;

    public WaypointsImportListViewModelComponent(
        IWaypointsListBuilder listItemsBuilder,
        ITurnExecutorFactory turnExecutorFactory)
    {
        _listItemsBuilder = listItemsBuilder;
        _debouncer = turnExecutorFactory.NewExecutorManagerWithDebouncer<ListState>();
    }

    public void Prepare(Func<IListItem, Task> showInfo, IEnumerable<WaypointPostPayload> models)
    {
        var actionsBag = new IWaypointsListBuilder.ActionsBag(null, showInfo);
        _allItems = models
            .Select(i => _listItemsBuilder.Build(i, actionsBag))
            .ToList();
    }

    public async Task Search(string term, CancellationToken masterToken)
    {
        // A blank term or a term of three or more characters runs now, while a one- or
        // two-character term such as "ab" is delayed with an extra 3 seconds.
        using var debounce = await _debouncer
            .RequestBuilder()
            .SetExecutionTime(ProduceExecutionTime(term))
            .SetExtraDelay(ProduceExtraDelay(term))
            .RunAsync(masterToken)
            .ConfigureAwait(false);

        // Throws OperationCanceledException when the debouncer's token is already cancelled, so no
        // filtering is done for that turn.
        debounce.CancellationToken.ThrowIfCancellationRequested();

        var antiCancel = debounce.CancellationToken;
        var state = debounce.State;

        var items = _allItems
            .Where(i => FilterSuggestion(i, term));
        await Items.SwitchToAsync(items, antiCancel);
        UpdateHasSelectedAll();

        state.ExecutionEnded = true;
        state.ExecutionStarted = true;
        state.SearchTerm = term;
    }

    public async Task ToogleSelectionAsync(IListItem item)
    {
        if (item is ISelectableListItem selectableItem)
        {
            selectableItem.IsSelected = !selectableItem.IsSelected;
        }

        // The row is refreshed even when the item is not selectable and nothing changed.
        await Items.BatchUpdate()
            .ItemRefreshed(Items.ItemPosition(item))
            .ApplyAsync();
        UpdateHasSelectedAll();
    }

    public async Task ToggleSelectionAllFiltered()
    {
        // Only visible, selection-enabled items change. If 2 of 3 are selected, HasSelectedAll is
        // false, so all three become selected and the flag turns true.
        foreach (var selectableItem in Items.OfType<ISelectableListItem>().Where(c => c.IsSelectionEnabled))
        {
            selectableItem.IsSelected = !HasSelectedAll;
        }
        HasSelectedAll = !HasSelectedAll;

        await Items.BatchUpdate()
            .RefreshAll()
            .ApplyAsync();
    }

    private void UpdateHasSelectedAll()
    {
        // All returns true on an empty sequence, so this is true when no enabled selectable items
        // are shown.
        HasSelectedAll = Items
            .OfType<ISelectableListItem>()
            .Where(c => c.IsSelectionEnabled)
            .All(c => c.IsSelected);
    }

    private static ExecutionTime ProduceExecutionTime(string term)
        => string.IsNullOrWhiteSpace(term) || term?.Length >= 3
            ? ExecutionTime.Now
            : ExecutionTime.Delayed;

    private static TimeSpan? ProduceExtraDelay(string term)
        => string.IsNullOrWhiteSpace(term) || term?.Length >= 3
            ? null
            : TimeSpan.FromSeconds(3);

    /// <summary>
    /// Non-waypoint items never match, and a blank input matches every waypoint item. Otherwise the
    /// whole input is searched, ignoring case and diacritics, in Name, Subtitle and ThirdLine. A
    /// multi-token input may instead match when every token occurs in those three fields joined.
    /// For example, "red lake" against Name "Lake" and Subtitle "Red River" fails the whole-phrase
    /// test, but both tokens occur in the joined text, so it matches.
    /// </summary>
    public static bool FilterSuggestion(IListItem item, string input)
    {
        bool contains(string? s)
            => !string.IsNullOrWhiteSpace(s)
            && _cultureInfo.CompareInfo.IndexOf(s, input, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) >= 0;

        if (item is not IWaypointListItem waypointListItem)
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(input))
        {
            return true;
        }

        var tokens = Regex.Split(input, @"[\s]+");
        bool multiToken = tokens.Length > 1;

        if (contains(waypointListItem.Name) || contains(waypointListItem.Subtitle) || contains(waypointListItem.ThirdLine))
        {
            return true;
        }

        if (multiToken)
        {
            bool match = true;
            string bigStr = waypointListItem.Name + " " + waypointListItem.Subtitle + " " + waypointListItem.ThirdLine;
            foreach (var token in tokens)
            {
                if (_cultureInfo.CompareInfo.IndexOf(bigStr, token, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) < 0)
                {
                    match = false; break;
                }
            }

            if (match)
            {
                return true;
            }
        }

        return false;
    }

    public class ListState : ITurnState
    {
        public bool ExecutionEnded { get; set; }
        public bool ExecutionStarted { get; set; }
        public string? SearchTerm { get; set; }
    }
}
