/*
 * Runs a paged search for tackle product groups by term, manufacturer and first category, and
 * feeds the rows to the base search component's list. PrepareAsync resets the row id counter and
 * shows a results header with a placeholder. Each LoadData call fetches one page of up to 99 and
 * keeps that page separate from the running total. BuildListItems builds rows from the latest page
 * only, and KeepOldItemsWhenRepeated reuses rows already shown with the same id and title.
 * HasNoData reads the running total, and HasReachedEnd reads the pagination token.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.TackleGear.Utils;

namespace RenvaRex.Core.ViewModels.TackleGear.Search;

public class TackleGearProductGroupSearchComponent : SearchViewModelComponent<TackleGearProductGroupViewModel, TackleGearSearchArgs>, ITackleGearProductGroupSearchComponent
{
    private List<TackleProductGroup> _tackleGearGroups;
    private IList<TackleProductGroup> _tackleGearGroupsLastPage;
    private int _listItemId;

    public TackleGearProductGroupSearchComponent(ICoreServices coreServices,
        IThrottleService throttleService, ITackleGearService tackleGearService,
        ITackleGearListItemBuilder listItemBuilder) : base(coreServices, throttleService)
    {
        TackleGearService = tackleGearService;
        ListItemBuilder = listItemBuilder;
    }

    public ITackleGearService TackleGearService { get; }
    public ITackleGearListItemBuilder ListItemBuilder { get; }

    protected override int PageSize => 99;

    protected override string MessageIcon => "empty_tackle_box";

    protected override async Task PrepareAsync(CancellationToken cancellationToken)
    {
        // Resetting here makes each new search number its rows from zero, so ids from an earlier
        // search do not carry over.
        _listItemId = 0;
        await _viewModel.SearchItems.SwitchToAsync(new List<IFAItem>
        {
            new FAListHeaderItem
            {
                Title = string.Format(Strings.Common_ResultsFor, _args.SearchTerm)
            },
            new FAListPlaceholderItem()
        }, cancellationToken);
    }

    protected override async Task LoadData(CancellationToken cancellationToken)
    {
        // An empty token marks a first page, so groups gathered by an earlier search are dropped.
        if (string.IsNullOrEmpty(_paginationToken))
        {
            _tackleGearGroups = null;
        }

        var response =
            await SearchAsync(cancellationToken);

        var newTackleGearGroups = response.Items;

        // On cancellation neither the token nor the pages are updated, so the next call asks for
        // the same page again.
        if (cancellationToken.IsCancellationRequested)
            return;

        _paginationToken = response.PaginationToken;
        _tackleGearGroupsLastPage = newTackleGearGroups;

        // If the total is null or empty, it is replaced by a copy of this page instead of being
        // appended to.
        if (_tackleGearGroups?.Any() == true)
        {
            _tackleGearGroups.AddRange(newTackleGearGroups);
        }
        else
        {
            _tackleGearGroups = newTackleGearGroups.ToList();
        }
    }
    

    private Task<(IList<TackleProductGroup> Items, string PaginationToken)> SearchAsync(
        CancellationToken cancellationToken) =>
        TackleGearService.GetProductGroups(_args.CategoryIds.First(), PageSize, _paginationToken, _args.ManufacturerName,
            _args.ManufacturerId, _args.SearchTerm, cancellationToken);

    /// <summary>
    /// Only the last loaded page is built, so a further page appends just its own groups, with ids
    /// continuing from the previous build.
    /// </summary>
    protected override IList<IFAItem> BuildListItems() => _tackleGearGroupsLastPage
        .Select(x => ListItemBuilder.BuildDataItem(x, _listItemId++)).Cast<IFAItem>()
        .ToList();

    protected override List<IFAItem> KeepOldItemsWhenRepeated(List<IFAItem> newItems)
    {
        var index = 0;
        // Example: if a new row with id 3 and title "Reels" matches a row already shown, the shown
        // instance takes its slot, so the view keeps the existing object; rows with no match stay
        // as built.
        while (index < newItems.Count)
        {
            var newItem = newItems[index];
            var matchingPreviousItem = _viewModel.SearchItems.OfType<FAListDataItem>().FirstOrDefault(i =>
                i.Id == (newItem as FAListDataItem)?.Id && i.Title == (string)(newItem as FAListDataItem)?.Title);
            if (matchingPreviousItem is { } dataItem) 
                newItems[index] = dataItem; 
            index++;
        }

        return newItems;
    }

    protected override bool HasNoData() => _tackleGearGroups?.Any() != true;

    /// <summary>
    /// A null, empty or blank token from the last response ends paging.
    /// </summary>
    protected override bool HasReachedEnd() => string.IsNullOrWhiteSpace(_paginationToken);
}
