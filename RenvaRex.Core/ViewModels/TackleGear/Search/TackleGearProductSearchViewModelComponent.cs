/*
 * Drives the tackle gear product search: it pages results from TackleGearService.Search, collects
 * them, and has the view model turn the latest page into result items. When a page arrives,
 * NewItemsArrivedAsync records whether more pages remain and adds a trailing loading item if so.
 * It then refreshes the category tags. Finally it either swaps in the new list while reusing
 * matching existing items (continuous search) or appends the new items. The category tags come
 * from the latest response's tag ids and are built only while the view model has none, with an
 * "all" tag first and selected. A ReviewMessage subscription made in the constructor refreshes the
 * review summary of a matching visible result in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Searches.Items;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using RenvaRex.Core.Lists.Collections;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.TackleGear.Search
{
    public class TackleGearProductSearchViewModelComponent : SearchViewModelComponent<TackleGearSearchMediator, TackleGearSearchArgs, ISearchResultItem>, ITackleGearProductSearchViewModelComponent
    {
        /// <summary>
        /// Every result loaded across pages; it backs HasNoData and the review updates.
        /// </summary>
        private List<TackleGearSearchResultItem> _tackleGearSearchResults;
        /// <summary>
        /// Holds only the latest page, which BuildListItems converts.
        /// </summary>
        private IList<TackleGearSearchResultItem> _tackleGearSearchResultsLastPage;
        /// <summary>
        /// Starts empty rather than null so the Any() test in LoadCategories works before any
        /// response arrives.
        /// </summary>
        private IList<int> _currentCategoriesTagsIds = new List<int>();

        /// <summary>
        /// Kept for the component's lifetime because the MvvmCross messenger drops a subscription
        /// once its token is garbage collected.
        /// </summary>
        private MvxSubscriptionToken _reviewMessageToken;

        public TackleGearProductSearchViewModelComponent(
            ICoreServices coreServices,
            IThrottleService throttleService,
            ITackleGearService tackleGearService,
            IPreferences preferences,
            ITackleGearListItemBuilder listItemBuilder, 
            IReviewSummaryUpdater reviewSummaryUpdater)
        : base(coreServices, throttleService)
        {
            TackleGearService = tackleGearService;
            Preferences = preferences;
            ListItemBuilder = listItemBuilder;
            ReviewSummaryUpdater = reviewSummaryUpdater;

            // Subscribed on the main thread because the handler changes items that are bound to
            // the view.
            _reviewMessageToken = _coreServices.Messenger.SubscribeOnMainThread<ReviewMessage>(OnReviewMessage);
        }

        public ITackleGearService TackleGearService { get; }
        public IPreferences Preferences { get; }
        public ITackleGearListItemBuilder ListItemBuilder { get; }
        public IReviewSummaryUpdater ReviewSummaryUpdater { get; }

        protected override string MessageIcon => EntityType.TackleGear.GetNoEntitiesPlaceholder();

        protected override async Task PrepareAsync(CancellationToken cancellationToken)
        {
            await _viewModel.SearchItems.SwitchToAsync(new List<ISearchResultItem>
            {
                new TackleGearHeaderItemViewModel(string.Format(Strings.ResultsForX, _args.SearchTerm)),
                new TackleGearLoadingItemViewModel()
            }, cancellationToken);
        }

        protected override async Task LoadData(CancellationToken cancellationToken)
        {
            // An empty token starts a new search, so both the collected results and the last page
            // are cleared.
            if (string.IsNullOrEmpty(_paginationToken))
            {
                _tackleGearSearchResults = null;
                _tackleGearSearchResultsLastPage = null;
            }

            var (results, paginationToken) = await SearchAsync(cancellationToken);

            // A cancelled or null response returns before the token changes, so the same page can
            // be requested again.
            if (cancellationToken.IsCancellationRequested || results == null)
            {
                return;
            }

            _tackleGearSearchResultsLastPage = results.Items;
            // Tag ids are replaced on every page, not merged, so categories reflect only the
            // latest response.
            _currentCategoriesTagsIds = results.TagsIds;

            if (_tackleGearSearchResults?.Any() == true)
            {
                _tackleGearSearchResults.AddRange(results.Items);
            }
            else
            {
                _tackleGearSearchResults = results.Items.ToList();
            }

            // The token is stored only after the lists are updated, so HasReachedEnd reflects the
            // page just merged.
            _paginationToken = paginationToken;
        }

        protected override async Task NewItemsArrivedAsync(CancellationToken cancellationToken, bool continuousSearch, List<ISearchResultItem> newItems)
        {
            // The end flag is set before the loading item is added, so the trailing loading item
            // appears only while more pages remain.
            _viewModel.ReachedDataEnd = HasReachedEnd();

            if (!_viewModel.ReachedDataEnd)
            {
                newItems.Add(new TackleGearLoadingItemViewModel());
            }

            // Checked after the list is built but before any visible change, so a cancelled search
            // leaves both the list and the categories untouched.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            LoadCategories(cancellationToken);

            if (continuousSearch)
            {
                // A continuous search replaces the whole list but keeps existing instances whose
                // Id matches. Otherwise the new items are appended, with a predicate that matches
                // loading items.
                await _viewModel.SearchItems.SwitchToAsync(() => KeepOldItemsWhenRepeated(newItems), cancellationToken);
            }
            else
            {
                await _viewModel.SearchItems.AddRangeAsync(newItems, cancellationToken, i => i is TackleGearLoadingItemViewModel);
            }

            if (HasNoData())
            {
                _viewModel.ShowEmptyMessage(Strings.NoResults, Strings.CantFindTackleGearMessage, null, Strings.CreateCustomGear, _viewModel.AddCustomTackleGearAsync);
            }
        }

        private void LoadCategories(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Tags are cleared when results are empty, when the args turn tags off, or when no tag
            // ids came back. A null result list does not pass the first test, because null ==
            // false is false.
            if (_tackleGearSearchResults?.Any() == false || _args?.ShouldShowCategoriesTags == false || !_currentCategoriesTagsIds.Any())
            {
                _viewModel.Categories = null;
            }
            else if (_viewModel.Categories == null)
            {
                var categories = TackleGearCategoryModel.GetCategoriesMatchingIdsOrdered(_currentCategoriesTagsIds)
                    .Select(model => new TackleGearCategoryTag { Category = model.ToIdDescription() })
                    .ToList();

                // The "all" tag is added only when at least one category matched. If none matched,
                // the collection stays empty and SelectedCategory ends up null.
                if (categories != null && categories.Any())
                {
                    categories.Insert(0, TackleGearCategoryTag.CreateAll());
                }

                _viewModel.Categories = new FAObservableCollection<TackleGearCategoryTag>(categories);

                // When the list is not empty, the first item is the "all" tag inserted above, so
                // the search defaults to every category.
                var selectedCategory = _viewModel.Categories.FirstOrDefault();

                //Default to all category
                if (categories != null && categories.Any())
                {
                    selectedCategory.Selected = true;
                }

                _viewModel.SelectedCategory = selectedCategory;
            }
        }

        private Task<(TackleGearSearchResult, string)> SearchAsync(CancellationToken cancellationToken)
        {
            // Uses the current user's id, the args' category ids and the stored token; the two
            // middle arguments are passed as null.
            return TackleGearService.Search(_args.SearchTerm, Preferences.UserId, PageSize, _args.CategoryIds, cancellationToken, null, null, _paginationToken);
        }

        protected override IList<ISearchResultItem> BuildListItems()
        {
            var listItems = new List<ISearchResultItem>();
            // A null last page yields an empty list rather than skipping the call.
            listItems.AddRange(_tackleGearSearchResultsLastPage?.Select(_viewModel.BuildSearchResultItem) ?? Enumerable.Empty<ISearchResultItem>());

            return listItems;
        }

        private List<ISearchResultItem> KeepOldItemsWhenRepeated(List<ISearchResultItem> newItems)
        {
            for (int index = 0; index < newItems.Count; index++)
            {
                // A new gear item with the same Id as one already listed is replaced by the
                // existing instance, so items already on screen are not recreated.
                var foundItem = _viewModel.SearchItems
                    .FirstOrDefault(i => (i as GearSummaryItemViewModel)?.Id == (newItems[index] as GearSummaryItemViewModel)?.Id) as GearSummaryItemViewModel;

                if (foundItem != null)
                {
                    newItems[index] = foundItem;
                }
            }

            return newItems;
        }

        protected override async Task HandleEmptySearchTermAsync(CancellationToken cancellationToken)
        {
            // An empty search term clears both the list and the category tags instead of
            // searching.
            await _viewModel.SearchItems.SwitchToAsync(new List<ISearchResultItem>(), cancellationToken);
            _viewModel.Categories = null;
        }

        public bool HasGearProducts
        {
            get
            {
                return !HasNoData();
            }
        }

        protected bool HasNoData()
        {
            return _tackleGearSearchResults?.Any() != true;
        }

        protected bool HasReachedEnd()
        {
            return string.IsNullOrWhiteSpace(_paginationToken);
        }

        protected override async Task PrepareForContinuousAsync(IList<ISearchResultItem> newList)
        {
            // The header is added after the base preparation, so it follows anything the base put
            // into newList.
            await base.PrepareForContinuousAsync(newList);

            newList.Add(new TackleGearHeaderItemViewModel(string.Format(Strings.ResultsForX, _args.SearchTerm)));
            _viewModel.ClearCategories();
        }

        private void OnReviewMessage(ReviewMessage message)
        {
            ExecuteProtected(() =>
            {
                // The summary is updated only when the reviewed entity is both among the loaded
                // results and in the visible list.
                var item = _tackleGearSearchResults?.FirstOrDefault(m => m.Id == message.EntityId);
                var viewModelItem = _viewModel.SearchItems?.FirstOrDefault(i => (i as GearSummaryItemViewModel)?.Id == message.EntityId) as GearSummaryItemViewModel;

                if (viewModelItem != null && item != null)
                {
                    // The model is updated first, and then the visible item is refreshed from that
                    // model's summary and tackle box state.
                    ReviewSummaryUpdater.Update(item, message);
                    viewModelItem.Update(item.ToGearSummary());
                    viewModelItem.UpdateAction(false, item.InUserTackleBox);
                }
            });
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
