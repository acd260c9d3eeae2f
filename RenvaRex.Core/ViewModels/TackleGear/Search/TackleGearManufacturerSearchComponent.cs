/*
 * Pages through the tackle gear manufacturers that match a search term and feeds them to the
 * search view model's list. PrepareAsync resets the item id counter and shows a results header
 * with a placeholder. LoadData then fetches one page through TackleGearService.GetManufacturers
 * with the stored pagination token, adds it to the running list and keeps it as the last page.
 * BuildListItems turns only that last page into data items, so it relies on LoadData having run
 * first. An empty token marks a new search, and a blank one marks the end of the data; when
 * nothing is found, an empty message offers to add the missing brand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.TackleGear.Utils;

namespace RenvaRex.Core.ViewModels.TackleGear.Search
{
    public class TackleGearManufacturerSearchComponent : SearchViewModelComponent<TackleGearManufacturerSearchMediator, TackleGearSearchArgs>, ITackleGearManufacturerSearchComponent
    {

        /// <summary>
        /// Every manufacturer loaded across pages for the current search; it is null before the
        /// first page and is cleared whenever a new search starts.
        /// </summary>
        private List<TackleGearManufacturer> _tackleGearManufacturers;
        /// <summary>
        /// Holds only the most recent page, so earlier pages are not rebuilt into list items.
        /// </summary>
        private IList<TackleGearManufacturer> _tackleGearSearchResultsLastPage;
        /// <summary>
        /// Running id given to each built item. For example, a first page of 3 gets ids 0, 1 and 2,
        /// and the next page continues at 3.
        /// </summary>
        private int _listItemId;

        public TackleGearManufacturerSearchComponent(
            ICoreServices coreServices,
            IThrottleService throttleService,
            ITackleGearService tackleGearService,
            ITackleGearListItemBuilder listItemBuilder)
        : base(coreServices, throttleService)
        {
            TackleGearService = tackleGearService;
            ListItemBuilder = listItemBuilder;
        }

        public ITackleGearService TackleGearService { get; }
        public ITackleGearListItemBuilder ListItemBuilder { get; }

        protected override bool ShouldAddNoDataItem => false;

        protected override string MessageIcon => EntityType.TackleGear.GetNoEntitiesPlaceholder();

        protected override async Task PrepareAsync(CancellationToken cancellationToken)
        {
            _listItemId = 0;

            await _viewModel.SearchItems.SwitchToAsync(new List<IFAItem>
            {
                new FAListHeaderItem { Title = string.Format(Strings.ResultsForX, _args.SearchTerm) },
                new FAListPlaceholderItem()
            }, cancellationToken);
        }

        protected override async Task LoadData(CancellationToken cancellationToken)
        {
            // An empty token means this is the first page of a new search, so results from the
            // previous search are dropped.
            if (string.IsNullOrEmpty(_paginationToken))
            {
                _tackleGearManufacturers = null;
            }

            var (results, paginationToken) = await SearchAsync(cancellationToken);

            // On cancellation it returns before the token or lists change, so a stale response
            // cannot overwrite state set by a newer search.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            _paginationToken = paginationToken;
            _tackleGearSearchResultsLastPage = results;
            // Appends when earlier pages exist; otherwise ToList makes a new list of our own that
            // later pages can be added to.
            if (_tackleGearManufacturers?.Any() == true)
            {
                _tackleGearManufacturers.AddRange(results);
            }
            else
            {
                _tackleGearManufacturers = results.ToList();
            }

            if (HasNoData())
            {
                _viewModel.ShowEmptyMessage(Strings.NoResults, Strings.CantFindTheBrandMessage, null, Strings.AddMissingBrand, _viewModel.AddMissingBrandAsync);
            }
        }

        private Task<(IList<TackleGearManufacturer>, string)> SearchAsync(CancellationToken cancellationToken)
        {
            // Filters by the first category, or by none when the args have none, and asks for
            // PageSize items after the current token.
            return TackleGearService.GetManufacturers(_args.GetFirstCategoryOrNullIfEmpty(), PageSize, _paginationToken, cancellationToken, _args.SearchTerm);
        }

        protected override IList<IFAItem> BuildListItems()
        {
            // The post-increment gives each item the counter's current value, then advances it for
            // the next item.
            var listItems = _tackleGearSearchResultsLastPage
                .Select(x => ListItemBuilder.BuildDataItem(x, _listItemId++))
                .Cast<IFAItem>()
                .ToList();

            return listItems;
        }

        protected override List<IFAItem> KeepOldItemsWhenRepeated(List<IFAItem> newItems)
        {
            for (int index = 0; index < newItems.Count; index++)
            {
                // An existing data item counts as the same one only when both its Id and its Title
                // match. The instance already on screen is then kept in place of the new one.
                var foundItem = _viewModel.SearchItems.OfType<FAListDataItem>().FirstOrDefault(i => i.Id == (newItems[index] as FAListDataItem)?.Id && i.Title == (string)(newItems[index] as FAListDataItem)?.Title);

                if (foundItem != null)
                {
                    newItems[index] = foundItem;
                }
            }

            return newItems;
        }

        public bool HasNoManufacturers
        {
            get
            {
                return HasNoData();
            }
        }

        protected override bool HasNoData()
        {
            // True both before any page has loaded (null) and after a search that returned
            // nothing.
            return _tackleGearManufacturers?.Any() != true;
        }

        protected override bool HasReachedEnd()
        {
            // A null or whitespace token from the service means no more pages remain.
            return string.IsNullOrWhiteSpace(_paginationToken);
        }

        protected override Task ShowInlineErrorAsync(Exception ex)
        {
            // Errors go to the view model's handled-exception display instead of an inline list
            // item.
            _viewModel.ShowHandledException(ex);
            return Task.CompletedTask;
        }
    }
}
