/*
 * Narrows the generic search component to lists of IFAItem and decides what the list shows around
 * the loaded results: a single message item on errors, a trailing placeholder while more pages
 * remain, a no-results message, and an empty list for an empty term. Subclasses report through
 * HasNoData and HasReachedEnd whether anything was found and whether paging is over.
 * NewItemsArrivedAsync reads both each time a page arrives, then either replaces the whole shown
 * list (continuous search) or appends to it.
 */
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.FAList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Components
{
    [Obsolete("See Debouncer. Usage example can be found on SuggestionsSearchViewModelComponent")]
    public abstract class SearchViewModelComponent<T, W> : SearchViewModelComponent<T, W, IFAItem> where T : class, IFAListViewModel
        where W : SearchArgs, new()
    {
        /// <summary>
        /// True when the accumulated results are empty; together with ShouldAddNoDataItem this adds
        /// the no-results message.
        /// </summary>
        protected abstract bool HasNoData();

        /// <summary>
        /// True when no further page can be loaded; its value is copied into the view model's
        /// ReachedDataEnd on every page.
        /// </summary>
        protected abstract bool HasReachedEnd();

        protected SearchViewModelComponent(ICoreServices coreServices, IThrottleService throttleService) : base(coreServices, throttleService)
        {
        }
                
        /// <summary>
        /// Subclasses can return false to suppress the no-results message while keeping the rest of
        /// the page handling.
        /// </summary>
        protected virtual bool ShouldAddNoDataItem
        {
            get => true;
        }

        /// <summary>
        /// Replaces the whole list with one message item, passing the view model's AliveToken
        /// rather than the search token.
        /// </summary>
        protected override async Task ShowInlineErrorAsync(Exception ex)
        {
            if(ex is NoNetworkConnectionException)
            {
                await _viewModel.SearchItems.SwitchToAsync(new List<IFAItem>()
                {
                    new FAListMessageItem()
                    {
                         Title = Strings.Common_NoNetwork,
                         Image =  MessageIcon
                    }
                }, _viewModel.AliveToken);
            }
            else
            {
                await _viewModel.SearchItems.SwitchToAsync(new List<IFAItem>()
                {
                    new FAListMessageItem()
                    {
                         Title = Strings.Common_GeneralServerError,
                         Image =  MessageIcon
                    }
                }, _viewModel.AliveToken);
            }           
        }

        protected override async Task NewItemsArrivedAsync(CancellationToken cancellationToken, bool continuousSearch, List<IFAItem> newItems)
        {
            // Order matters: ReachedDataEnd is set before items are added, and the placeholder
            // goes in before the no-results message, so an empty first page with more pages
            // pending gets both.
            _viewModel.ReachedDataEnd = HasReachedEnd();

            if (!_viewModel.ReachedDataEnd)
            {
                newItems.Add(new FAListPlaceholderItem());
            }

            if (ShouldAddNoDataItem && HasNoData())
            {
                newItems.Add(new FAListMessageItem()
                {
                    Title = string.Format(RenvaRex.Core.Resources.Strings.LooksLikeXDidNotYieldAnyResults,
                                          _args.SearchTerm),
                    Image = MessageIcon
                });
            }

            // Checked after the items are built but before the shown list is touched, so a
            // superseded search leaves the list as it was.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            if (continuousSearch)
            {
                // Try to re-use items that are the same (to avoid UI flickering)
                await _viewModel.SearchItems.SwitchToAsync(() =>
                {
                    return KeepOldItemsWhenRepeated(newItems);

                }, cancellationToken);
            }
            else
            {
                // Non-continuous pages are appended to what is already shown, with a predicate
                // that matches placeholder items.
                await _viewModel.SearchItems.AddRangeAsync(newItems, cancellationToken,
                                                           i => i is FAListPlaceholderItem);
            }
        }

        protected virtual List<IFAItem> KeepOldItemsWhenRepeated(List<IFAItem> newItems)
        {
            // If new items are loaded, but repeated, then search for the most similar
            // old one and use it

            for (int index = 0; index < newItems.Count; index++)
            {
                // Matching is by Id on both sides; an item that is not a FAListDataItem compares
                // as a null Id, and only a match that is itself a data item replaces the new
                // entry. Example: the old list holds a data item with Id "7" and the new page has
                // a fresh item with Id "7", so the old instance is put at that index.
                var oldSimilar = _viewModel.SearchItems.FirstOrDefault(i =>
                                (i as FAListDataItem)?.Id == (newItems[index] as FAListDataItem)?.Id);

                if (oldSimilar is FAListDataItem item)
                {
                    newItems[index] = item;
                }
            }

            return newItems;
        }

        protected override Task HandleEmptySearchTermAsync(CancellationToken cancellationToken)
        {
            // An empty term clears the list instead of searching.
            return _viewModel.SearchItems.SwitchToAsync(new List<IFAItem>(), cancellationToken);
        }
    }
}
