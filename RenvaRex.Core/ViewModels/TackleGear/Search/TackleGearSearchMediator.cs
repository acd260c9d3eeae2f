/*
 * Runs tackle gear product search on top of SearchMediator by combining a pluggable search
 * component, a recently used component and category tags that narrow the results. Init binds the
 * view model, the search component and the message component, then initializes both components
 * with this mediator, so it must come before any search. Text searches go through SearchDelayed.
 * Category taps go through CategorySelectedAsync, which swaps the selected tag and searches at
 * once with that category id. The shared _cancellationTokenSource, linked to the view model's
 * AliveToken, is cancelled and replaced by each category search and each tackle box action.
 * Messenger subscriptions keep rows in step with tackle box changes and with gear that is created,
 * updated or deleted, and Dispose releases them.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Messages.TackleGear;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.Utilities.ViewModels;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Items;
using RenvaRex.Core.ViewModels.Searches.Utils;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.TackleGear.Search
{
    public class TackleGearSearchMediator : SearchMediator<ISearchResultItem>, ITackleGearSearchMediator, ISearchableViewModel<ISearchResultItem>
    {
        /// <summary>
        /// Init accepts only ITackleGearSearchableViewModel, so after Init this is non-null;
        /// several members use it without a null check.
        /// </summary>
        private ITackleGearSearchableViewModel GearSearchableViewModel => SearchableViewModel as ITackleGearSearchableViewModel;
        /// <summary>
        /// ClearCategories writes this field directly, so bindings learn of the change only when
        /// RestoreDefaultFlow raises PropertyChanged.
        /// </summary>
        private FAObservableCollection<TackleGearCategoryTag> _categories;
        public FAObservableCollection<TackleGearCategoryTag> Categories
        {
            get => _categories;
            set => SetProperty(ref _categories, value);
        }

        /// <summary>
        /// CategorySelectedAsync clears Selected on the previous tag before setting it on the new
        /// one, so at most one tag is marked at a time.
        /// </summary>
        private TackleGearCategoryTag _selectedCategory;
        public TackleGearCategoryTag SelectedCategory
        {
            get => _selectedCategory;
            set => SetProperty(ref _selectedCategory, value);
        }
        /// <summary>
        /// Optional hook set by SetSearchDelayedArgsFilter; it shapes the args for both text
        /// searches and category searches.
        /// </summary>
        private Action<TackleGearSearchArgs> _fillSearchDellayedArgs;
        private MvxSubscriptionToken _tackleBoxItemsChangedToken;
        private MvxSubscriptionToken _itemCreatedOrDeletedToken;

        /// <summary>
        /// Recents are shown only outside picker mode.
        /// </summary>
        public override bool ShouldShowRecents => !GearSearchableViewModel.IsPicker;

        private readonly IRecentlyUsedTackleGearComponent _recentlyUsedTackleGearComponent;

        private readonly ITackleGearHelper _tackleGearHelper;
        private readonly IDetailsNavigationService _detailsNavigationService;
        private readonly ITackleGearListItemBuilder _listItemBuilder;
        public IMvxAsyncCommand<TackleGearCategoryTag> CategorySelectedCommand { get; }
        public IMvxCommand<GearSummaryItemViewModel> AddToMyTackleBoxCommand { get; }
        public IMvxAsyncCommand AddCustomTackleGearCommand { get; }

        public TackleGearSearchMediator(IProtectedExecuter protectedExecuter, IMvxNavigationService navigationService, ILog logService, IRecentlyUsedTackleGearComponent recentlyUsedTackleGearComponent, ISearchRecentlyUsedManager recentlyUsedManager, ITackleGearHelper tackleGearHelper, IDetailsNavigationService detailsNavigationService, IFAMvxMessenger messenger, ITackleGearListItemBuilder listItemBuilder)
            : base(protectedExecuter, navigationService, logService, recentlyUsedManager)
        {
            _recentlyUsedTackleGearComponent = recentlyUsedTackleGearComponent;
            _tackleGearHelper = tackleGearHelper;
            _detailsNavigationService = detailsNavigationService;
            _listItemBuilder = listItemBuilder;
            CategorySelectedCommand = new FAMvxAsyncCommand<TackleGearCategoryTag>(CategorySelectedAsync);
            AddCustomTackleGearCommand = new FAMvxAsyncCommand(AddCustomTackleGearAsync);
            AddToMyTackleBoxCommand = new FAMvxAsyncCommand<GearSummaryItemViewModel>(AddToMyTackleBoxAsync);
            // Both handlers run on the main thread. The tokens are kept so that Dispose can end
            // the subscriptions.
            _tackleBoxItemsChangedToken = messenger.SubscribeOnMainThread<MyTackleBoxChangedMessage>(m => OnMyTackleBoxChanged(m));
            _itemCreatedOrDeletedToken = messenger.SubscribeOnMainThread<TackleGearProductMessage>(async m => await OnProductMessageReceived(m));
        }

        private ISearchViewModelComponentBase<TackleGearSearchMediator, TackleGearSearchArgs> _searchComponent;
        public void Init(ITackleGearSearchableViewModel viewModel,
            ISearchViewModelComponentBase<TackleGearSearchMediator, TackleGearSearchArgs> searchComponent,
            IMessageViewModelComponent messageViewModelComponent)
        {
            SearchableViewModel = viewModel;
            _searchComponent = searchComponent;
            _messageViewModelComponent = messageViewModelComponent;
            // The search component and then the recently used component receive this mediator only
            // after all fields are set.
            _searchComponent.Initialize(this);
            _recentlyUsedTackleGearComponent.Initialize(this);
        }

        protected override Task RestoreDefaultFlow()
        {
            // Categories are cleared before the change is raised, because ClearCategories alone
            // sends no notification for Categories.
            ClearCategories();
            InvokeOnMainThread(() => _messageViewModelComponent.ShowMessage = false);
            RaisePropertyChanged(() => Categories);

            return base.RestoreDefaultFlow();
        }

        protected override Task RequestMoreData(CancellationToken cancellationToken)
        {
            return _searchComponent.RequestMoreData(cancellationToken);
        }

        /// <summary>
        /// Uses AliveToken rather than the search token, so building recents is not cancelled by a
        /// new search, only when the view model goes away.
        /// </summary>
        protected override Task BuildRecentlyUsedAsync()
        {
            return _protectedExecuter.ExecuteProtected(async () =>
            {
                await _recentlyUsedTackleGearComponent.BuildRecentlyUsedAsync(SearchableViewModel.AliveToken);
            });
        }
        protected override void SearchDelayed(string searchTerm, Func<CancellationToken, string, Task> onSearchPerformed, CancellationToken cancellationToken)
        {
            InvokeOnMainThread(() => _messageViewModelComponent.ShowMessage = false);
            var a = new TackleGearSearchArgs() { SearchTerm = searchTerm };
            _fillSearchDellayedArgs?.Invoke(a);
            // The component receives the current _cancellationTokenSource token, not the
            // cancellationToken parameter.
            _searchComponent.SearchDelayed(a, onSearchPerformed, _cancellationTokenSource.Token);
        }
        protected override void UpdateEmptyMessageWithNewSearchTerm(string searchTerm)
        {
            _messageViewModelComponent.ShowMessage = true;
        }
        protected override bool HasSearchResultsOnSearchPerformed()
        {
            // A product search component decides by its own HasGearProducts. Any other component
            // counts as having results only when at least one category is present, so a null or
            // empty Categories gives false.
            if (_searchComponent is ITackleGearProductSearchViewModelComponent component)
            {
                return component.HasGearProducts;
            }
            return Categories?.Any() ?? false;
        }

        public void SetSearchDelayedArgsFilter(Action<TackleGearSearchArgs> argsFilter)
        {
            _fillSearchDellayedArgs = argsFilter;
        }

        protected override async Task OnSearchPerformed(CancellationToken cancellationToken, string searchTerm)
        {
            await base.OnSearchPerformed(cancellationToken, searchTerm);
            await AddFooterIfNeeded(cancellationToken);
        }

        private async Task AddFooterIfNeeded(CancellationToken cancellationToken)
        {
            // Opposite of the brand picker: the create-custom-gear footer appears only outside
            // picker mode, at data end, in search mode, and when at least one gear row exists.
            if (!GearSearchableViewModel.IsPicker && ReachedDataEnd && IsSearchMode && (SearchItems?.OfType<GearSummaryItemViewModel>().Any() ?? false))
            {
                await SearchItems.AddAsync(new FAListCreateCustomTackleGearItem(AddCustomTackleGearCommand), cancellationToken);
            }
        }

        public ISearchResultItem BuildSearchResultItem(TackleGearSearchResultItem searchResult)
        {
            // The row is marked selected when the view model already holds its id. Its tap is
            // routed through SearchItemSelectedCommand so that SearchItemSelected handles it.
            return _listItemBuilder.BuildDataItem(
                searchResult,
                GearSearchableViewModel.IsPicker,
                SearchableViewModel.HasItemSelected(searchResult.Id),
                AddToMyTackleBoxCommand,
                new FAMvxCommand<GearSummaryItemViewModel>(i => SearchItemSelectedCommand.Execute(i)));

        }

        private async Task CategorySelectedAsync(TackleGearCategoryTag category)
        {
            try
            {
                // Tapping a tag equal to the current selection returns without searching again.
                if (category.Equals(SelectedCategory))
                {
                    return;
                }
                _cancellationTokenSource?.Cancel();

                // The new source also cancels when the view model dies. The local copy keeps this
                // run's token even if another tap replaces the field while the search is awaited.
                var newCancellation = _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(SearchableViewModel.AliveToken);
                if (SelectedCategory != null)
                {
                    SelectedCategory.Selected = false;
                }

                SelectedCategory = category;
                SelectedCategory.Selected = true;

                ReachedDataEnd = true;

                // Args start from the current term and the filter's output. Any category ids the
                // filter added are then cleared, so only this tag's category is sent. A tag whose
                // Category is null searches with no category id.
                var args = new TackleGearSearchArgs { SearchTerm = SearchTerm };
                _fillSearchDellayedArgs?.Invoke(args);
                args.CategoryIds?.Clear();
                if (category.Category != null)
                {
                    args.CategoryIds.Add(category.Category.Id);
                }
                await _searchComponent.SearchNow(args, newCancellation.Token);
                // Results here are judged by Categories alone, not by the component.
                HasSearchResults = Categories?.Any() ?? false;
                await AddFooterIfNeeded(newCancellation.Token);
            }
            catch (Exception ex)
            {
                // Any failure of the category search is logged and shown in the message component
                // instead of propagating to the command.
                _logService.Exception(ex);
                _messageViewModelComponent.Show(ex);
            }
        }

        public void ClearCategories()
        {
            // Sets the field rather than the property, so no change is raised for Categories here.
            _categories = null;
            SelectedCategory = null;
        }

        /// <summary>
        /// Gear rows open details carrying the current term. A recent-term row reruns the search
        /// only when the stored recent is a search-term entry, and the term is added to recents again
        /// after that search.
        /// </summary>
        protected override async Task SearchItemSelected(ISearchResultItem item)
        {
            if (item is GearSummaryItemViewModel gearSummaryItem)
            {
                await _detailsNavigationService.ShowDetailsAsync(gearSummaryItem?.GearSummary, new DetailsPreferences
                {
                   SearchTerm = SearchTerm
                });
            } 
            else if(item is RecentlyUsedSearchTermItemViewModel recent)
            {
                var localRecent = _recentlyUsedTackleGearComponent.GetRecent(recent.SearchTerm);
                if (localRecent != null && localRecent.Type == RecentType.SearchTerm)
                {
                    SearchTerm = localRecent.SearchTerm;
                    ReachedDataEnd = true;
                    await SearchFlow(localRecent.SearchTerm);
                    _recentlyUsedManager.Add(SearchType.TackleGearSearch, SearchTerm);
                }
            }
        }

        protected override async Task ShowFavoritesAsync()
        {
            // Opens the favorites list limited to the tackle gear entity type.
            var favs = new Favorites.FavoritesListViewModel.Parameters(Enums.EntityType.TackleGear);
            await _navigationService.Navigate<Favorites.FavoritesTackleGearListViewModel, Favorites.FavoritesListViewModel.Parameters>(favs);
        }

        private Task OnMyTackleBoxChanged(MyTackleBoxChangedMessage message)
        {
            // UpdateProduct catches and logs its own exceptions, so the protected wrapper mainly
            // covers a missing GearSummary access.
            return _protectedExecuter.ExecuteProtected(async () =>
            {
                UpdateProduct(message.GearSummary);
            });
        }

        private async Task OnProductMessageReceived(TackleGearProductMessage message)
        {
            // Product messages are ignored outside search mode.
            if (!IsSearchMode)
            {
                return;
            }

            switch (message.Operation)
            {
                case TackleGearOperation.Created:
                    // A created product reruns the current term so that it can appear in the
                    // results. Updated patches its row in place, Deleted removes it, and any other
                    // operation is ignored.
                    await SearchFlow(SearchTerm);
                    break;
                case TackleGearOperation.Updated:
                    UpdateProduct(message.TackleGear.ToGearSummary());
                    break;
                case TackleGearOperation.Deleted:
                    await DeleteProduct(message.TackleGear.Id);
                    break;
            }
        }

        private async Task DeleteProduct(string id)
        {
            if (!SearchItems.Any())
            {
                return;
            }
            // Removes every gear row with the deleted id, using the token of the current search.
            await SearchItems.RemoveItemsAsync(s => s is GearSummaryItemViewModel model && model.Id == id, _cancellationTokenSource.Token);
        }

        protected void UpdateProduct(GearSummary tackleGearProductSummary)
        {
            try
            {
                if (SearchItems.Any())
                {
                    UpdateProduct(SearchItems, tackleGearProductSummary);
                }
            }
            catch (Exception ex)
            {
                _logService.Exception(ex);
            }
        }

        protected void UpdateProduct(IEnumerable<ISearchResultItem> items, GearSummary tackleGearProductSummary)
        {
            // Only the first gear row with a matching id is refreshed; when no row matches,
            // nothing changes.
            var itemVM = items?.OfType<GearSummaryItemViewModel>().FirstOrDefault(x => x.Id == tackleGearProductSummary.Id);
            if (itemVM != null)
            {
                itemVM.Update(tackleGearProductSummary, AddToMyTackleBoxCommand, false);
                // Refreshes the row's action state from InUserTackleBox after its data has been
                // replaced.
                itemVM.UpdateAction(false, tackleGearProductSummary.InUserTackleBox, false, false, true);
            }
        }

        private Task AddToMyTackleBoxAsync(GearSummaryItemViewModel itemVM)
        {
            // Each tap cancels any running search or earlier add and starts a fresh source linked
            // to AliveToken. The helper receives the current term along with the new token.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(SearchableViewModel.AliveToken);
            return _tackleGearHelper.AddRemoveToMyTackleBoxAsync(itemVM, SearchTerm, _cancellationTokenSource.Token);
        }

        public async Task AddCustomTackleGearAsync()
        {
            var param = new AddCustomTackleViewModel.Parameters
            {
                Product = BuildCurrentProduct()
            };
            await _navigationService.Navigate<AddCustomTackleViewModel, AddCustomTackleViewModel.Parameters>(param);
        }

        public TackleGearProduct BuildCurrentProduct()
        {
            // Null when the view model is not ITackleGearSearchableViewModel; the add-custom
            // screen then receives no product.
            return GearSearchableViewModel?.BuildCurrentProduct();
        }

        public void ShowEmptyMessage(string title, string body, string image = null,
            string actionText = null, Func<Task> action = null)
        {
            // Does nothing when no message component has been bound yet.
            _messageViewModelComponent?.Show(title, body, image, actionText, action, AMVImageSize.Normal, ImageStyle.Circle);
        }
        public void ShowHandledException(Exception ex)
        {
            _messageViewModelComponent.Show(ex);
        }

        /// <summary>
        /// The tokens are disposed and set to null, so a second Dispose finds them null and skips
        /// them.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _tackleBoxItemsChangedToken?.Dispose();
            _tackleBoxItemsChangedToken = null;

            _itemCreatedOrDeletedToken?.Dispose();
            _itemCreatedOrDeletedToken = null;
        }
    }
}
