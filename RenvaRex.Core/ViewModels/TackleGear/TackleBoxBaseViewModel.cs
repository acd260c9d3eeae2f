/*
 * Base list of the user's tackle box, filtered by the tab selected in the categories component and
 * paged from the tackle gear service. Initialize wires the tabs so that a tab change reloads, then
 * does the first load. Each reload puts chosen gear of the current category under a Selected
 * header, adds a trailing placeholder, then appends pages. Messenger messages about created,
 * updated or deleted products and tackle box changes insert, refresh or remove rows and keep
 * TackleGearModelsCache in step. Rows in the selected section are separate objects and are skipped
 * by updates and removals.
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
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.TackleGear.Components;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    /// <summary>
    /// The user's tackle box for the category picked in the category tabs, page by page. In pick
    /// modes the chosen gear is kept in SelectedItems and shown on top of the list under a
    /// "Selected" header; the selector component keeps that section in step.
    /// </summary>
    public abstract class TackleBoxBaseViewModel : FAListViewModel, ITackleGearProductListViewModel
    {
        /// <summary>
        /// Page size sent with every GetMyTackleBox request.
        /// </summary>
        private const int PAGE_SIZE = 50;

        protected readonly ITackleGearService _tackleGearService;
        protected readonly ISearchRecentlyUsedManager _recentlyUsedManager;
        protected readonly IDetailsNavigationService _detailsNavigationService;
        protected readonly IReviewSummaryUpdater _reviewSummaryUpdater;
        protected readonly IContextMenu _contextMenu;
        protected readonly ITackleGearSetupState _tackleGearSetupState;
        /// <summary>
        /// The chosen gear rows. Prepare replaces the whole list, and each reload reads it to build
        /// the selected section.
        /// </summary>
        protected List<GearSummaryItemViewModel> _selectedItems = new List<GearSummaryItemViewModel>();

        private readonly MvxSubscriptionToken _productMessageToken;
        private readonly MvxSubscriptionToken _tackleBoxChangedToken;

        public ITackleGearListItemBuilder ListItemBuilder { get; }
        public IMessageViewModelComponent MessageViewModelComponent { get; }
        public ITackleGearCategoriesViewModelComponent TackleGearCategoriesViewModelComponent { get; }
        /// <summary>
        /// Models listed for the current tab, with inserted gear placed first. It is emptied on
        /// each reload and used to tell whether changed gear is already listed.
        /// </summary>
        public IList<UserTackleBoxSummaryModel> TackleGearModelsCache { get; private set; } = new List<UserTackleBoxSummaryModel>();
        public List<GearSummaryItemViewModel> SelectedItems => _selectedItems;
        public CancellationTokenSource CancellationTokenSource => _cancellationTokenSource;

        /// <summary>
        /// The == true test turns a missing selected tab into false, so with no tab nothing
        /// matches.
        /// </summary>
        public IEnumerable<GearSummaryItemViewModel> SelectedItemsOfSelectedCategory
            => _selectedItems.Where(s => TackleGearCategoriesViewModelComponent.SelectedCategory?.HasSameCategory(s.GearSummary.CategoryId) == true);

        /// <summary>
        /// True while nothing but loading rows, or nothing at all, is listed.
        /// </summary>
        public bool ItemsIsEmptyOrLoading => !Items.Any(i => i is GearSummaryItemViewModel);

        /// <summary>
        /// Which empty state a screen shows: the setups tip, or the add-first-item button.
        /// </summary>
        protected virtual bool HasSetups => true;
        /// <summary>
        /// Selected-section rows are GearSummaryItemViewModel too, so a list holding only chosen
        /// gear does not count as empty; AfterBatchUpdate re-raises both flags.
        /// </summary>
        public bool ShowSetupsAddTip => HasSetups && ItemsIsEmptyOrLoading;
        public bool ShowFirstItemAddButton => !HasSetups && ItemsIsEmptyOrLoading;

        public IMvxAsyncCommand<IFAItem> ShowGearDetailsCommand { get; }
        public ITMvxInteraction<int> ScrollToPositionInteraction { get; }

        protected TackleBoxBaseViewModel(
            ICoreServices coreServices,
            ITackleGearService tackleGearService,
            ISearchRecentlyUsedManager recentlyUsedManager,
            ITackleGearListItemBuilder listItemBuilder,
            IMessageViewModelComponent messageViewModelComponent,
            IDetailsNavigationService detailsNavigationService,
            IReviewSummaryUpdater reviewSummaryUpdater,
            ITackleGearCategoriesViewModelComponent tackleGearCategoriesViewModelComponent,
            IContextMenu contextMenu,
            ITackleGearSetupState tackleGearSetupState,
            IMvxHelper mvxHelper)
            : base(coreServices, mvxHelper, MvvmCross.Mvx.IoCProvider.Resolve<IImpressionTrackerViewModelComponent>())
        {
            _tackleGearService = tackleGearService;
            _recentlyUsedManager = recentlyUsedManager;
            ListItemBuilder = listItemBuilder;
            MessageViewModelComponent = messageViewModelComponent;
            _detailsNavigationService = detailsNavigationService;
            _reviewSummaryUpdater = reviewSummaryUpdater;
            TackleGearCategoriesViewModelComponent = tackleGearCategoriesViewModelComponent;
            _contextMenu = contextMenu;
            _tackleGearSetupState = tackleGearSetupState;

            ShowGearDetailsCommand = new FAMvxAsyncCommand<IFAItem>(ShowGearDetailsAsync);
            ScrollToPositionInteraction = mvxHelper.CreateInteraction<int>();

            // Both subscriptions deliver on the main thread; the tokens are kept so ViewDestroy
            // can unsubscribe once the view finishes.
            _productMessageToken = Messenger.SubscribeOnMainThread<TackleGearProductMessage>(m => OnProductMessageReceived(m));
            _tackleBoxChangedToken = Messenger.SubscribeOnMainThread<MyTackleBoxChangedMessage>(m => OnMyTackleBoxChanged(m));
        }

        /// <summary>
        /// The gear already chosen when the screen opens.
        /// </summary>
        public void Prepare(ISelectedItemsParameters parameters)
        {
            // Each chosen gear becomes a row flagged as selected and in the selection section; a
            // null parameter or list gives none.
            _selectedItems = parameters?.SelectedEntities?.Select(CreateSelectedItem).ToList() ?? new List<GearSummaryItemViewModel>();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            ViewName = GetViewName();
            await ExecuteProtected(async () =>
            {
                // The tabs' own Initialize marks its landing tab without calling this back, so the
                // explicit ReloadAsync below does the first load and later tab changes reload.
                TackleGearCategoriesViewModelComponent.OnCategorySelectedChangedSuccessfully = _ => ReloadAsync(_cancellationTokenSource.Token);
                // No most-recent or setups tabs here and no filter, so the tabs are All and then
                // the gear categories, and All is selected first.
                await TackleGearCategoriesViewModelComponent.Initialize(this, false, false, false);
                await ReloadAsync(_cancellationTokenSource.Token);
            });
        }

        protected virtual string GetViewName() => Strings.Gear;

        protected virtual GearSummaryItemViewModel BuildProductItem(UserTackleBoxSummaryModel userGear)
            => ListItemBuilder.BuildDataItem(userGear, new FAMvxCommand<GearSummaryItemViewModel>(g => ShowGearDetailsCommand.Execute(g)));

        protected virtual Task OnProductMessageReceived(TackleGearProductMessage message)
            => ExecuteProtected(async () =>
            {
                // Any other operation changes nothing.
                switch (message.Operation)
                {
                    case TackleGearOperation.Created:
                        await InsertNewProduct(message.TackleGear);
                        break;
                    case TackleGearOperation.Updated:
                        UpdateProduct(message.TackleGear);
                        break;
                    case TackleGearOperation.Deleted:
                        await DeleteProduct(message.TackleGear);
                        break;
                }
            });

        protected virtual Task OnMyTackleBoxChanged(MyTackleBoxChangedMessage message)
            => ExecuteProtected(() => UpdateTackleGearCacheFrom(message));

        /// <summary>
        /// Browsing opens the gear's details; pick modes are handled by the subclasses.
        /// </summary>
        protected override Task ItemSelected(IFAItem item) => ShowGearDetailsAsync(item);

        /// <summary>
        /// Continues from the cursor the previous page left in _paginationToken.
        /// </summary>
        protected override Task RequestMoreData(CancellationToken cancellationToken) => LoadPageAsync(cancellationToken);

        protected void AfterBatchUpdate(object sender, EventArgs e)
        {
            // These are computed from Items, so they are not notified on their own when rows
            // change.
            RaisePropertyChanged(nameof(ItemsIsEmptyOrLoading));
            RaisePropertyChanged(nameof(ShowSetupsAddTip));
            RaisePropertyChanged(nameof(ShowFirstItemAddButton));
        }

        /// <summary>
        /// Returns a completed task so the categories component can await it after a failed tap.
        /// </summary>
        public Task HandleException(Exception ex)
        {
            Log.Exception(ex);
            MessageViewModelComponent.Show(ex);
            return Task.CompletedTask;
        }

        public GearSummaryItemViewModel CreateSelectedItem(GearSummary gearSummary)
            => new GearSummaryItemViewModel(gearSummary, new FAMvxCommand<GearSummaryItemViewModel>(g => ShowGearDetailsCommand.Execute(g)))
            {
                // Being in the selection section keeps UpdateProduct and RemoveModelAsync from
                // touching this row.
                IsSelected = true,
                IsInSelectionSection = true
            };

        /// <summary>
        /// The index of the last row of the selected section, or -1 when it is empty.
        /// </summary>
        public int GetLastIndexOfSelectedItems()
        {
            // Example: a header at 0 and chosen rows at 1 and 2 give 2, so new gear is inserted at
            // 3. With no section, -1 puts it at 0.
            var last = Items.OfType<GearSummaryItemViewModel>().LastOrDefault(i => i.IsInSelectionSection);
            return last == null ? -1 : Items.IndexOf(last);
        }

        public void ScrollToGearSummaryItem(string gearId)
        {
            var item = Items.OfType<GearSummaryItemViewModel>().FirstOrDefault(i => i.GearSummary?.Id == gearId);
            if (item != null)
            {
                // Raises the scroll only when a row with that gear id is listed.
                ScrollToPositionInteraction.Raise(Items.IndexOf(item));
            }
        }

        /// <summary>
        /// Gear added to the tackle box joins the list when it belongs to the shown category; gear
        /// taken out leaves it.
        /// </summary>
        public async Task UpdateTackleGearCacheFrom(MyTackleBoxChangedMessage message, bool scrollAfterInserting = true)
        {
            var gear = message.GearSummary;
            // Gear now in the tackle box is added only if no cached model has its id, so a
            // repeated message adds no duplicate. Gear no longer in it is removed, and a null gear
            // changes nothing.
            if (gear?.InUserTackleBox == true)
            {
                if (TackleGearModelsCache.All(m => m.Id != gear.Id))
                {
                    await InsertModelAsync(gear.ToUserTackleBoxSummaryModel(), scrollAfterInserting);
                }
            }
            else if (gear != null)
            {
                await RemoveModelAsync(gear.Id);
            }
        }

        /// <summary>
        /// Goes through the same tab check as tackle box changes, so a new product from another
        /// category is not listed.
        /// </summary>
        public Task InsertNewProduct(TackleGearProduct tackleGearProduct, bool scrollAfterInserting = true)
            => InsertModelAsync(tackleGearProduct.ToGearSummary().ToUserTackleBoxSummaryModel(), scrollAfterInserting);

        public Task DeleteProduct(TackleGearProduct tackleGearProduct) => RemoveModelAsync(tackleGearProduct.Id);

        public void UpdateProduct(TackleGearProduct tackleGearProduct)
        {
            var gearSummary = tackleGearProduct.ToGearSummary();
            // Every matching row outside the selection section gets the new summary and a fresh
            // tap command.
            foreach (var item in Items.OfType<GearSummaryItemViewModel>().Where(i => !i.IsInSelectionSection && i.GearSummary?.Id == tackleGearProduct.Id))
            {
                item.Update(gearSummary, new FAMvxCommand<GearSummaryItemViewModel>(g => ShowGearDetailsCommand.Execute(g)));
            }
        }

        private async Task ReloadAsync(CancellationToken cancellationToken)
        {
            // Clearing the cursor and the cache makes the next request start at the first page of
            // the newly selected tab.
            _paginationToken = null;
            TackleGearModelsCache = new List<UserTackleBoxSummaryModel>();
            MessageViewModelComponent.ShowMessage = false;

            var selected = SelectedItemsOfSelectedCategory.Cast<IFAItem>().ToList();
            var items = new List<IFAItem>();
            if (selected.Any())
            {
                // The header and chosen rows appear only when chosen gear of this category exists.
                items.Add(new TackleGearHeaderItemViewModel(Strings.Selected.ToUpper()));
                items.AddRange(selected);
            }

            // This is the trailing placeholder that LoadPageAsync's placeholder predicate matches
            // when it appends the page.
            items.Add(new FAListPlaceholderItem());
            await Items.SwitchToAsync(items, cancellationToken);
            await LoadPageAsync(cancellationToken);
        }

        private async Task LoadPageAsync(CancellationToken cancellationToken)
        {
            var category = TackleGearCategoriesViewModelComponent.SelectedCategory;
            // All, most recent or no tab sends a null id to ask for every category; any other tab
            // sends its category id.
            int? categoryId = category == null || category.IsAll || category.IsMostRecent ? null : category.Category?.Id;

            var (models, paginationToken) = await _tackleGearService.GetMyTackleBox(Preferences.UserId, categoryId, PAGE_SIZE, _paginationToken, cancellationToken);
            // A cancelled request leaves the cursor, the cache and the rows untouched.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            _paginationToken = paginationToken;
            // An empty or whitespace cursor means the last page arrived, so no trailing
            // placeholder is added.
            ReachedDataEnd = string.IsNullOrWhiteSpace(paginationToken);

            // A null reply is treated as an empty page.
            models ??= new List<UserTackleBoxSummaryModel>();
            foreach (var model in models)
            {
                TackleGearModelsCache.Add(model);
            }

            var items = models.Select(m => (IFAItem)BuildProductItem(m)).ToList();
            if (!ReachedDataEnd)
            {
                items.Add(new FAListPlaceholderItem());
            }

            await Items.AddRangeAsync(items, cancellationToken, i => i is FAListPlaceholderItem);
        }

        private async Task InsertModelAsync(UserTackleBoxSummaryModel model, bool scrollAfterInserting)
        {
            var category = TackleGearCategoriesViewModelComponent.SelectedCategory;
            // Example: a model without a category is checked against id 0. With no selected tab,
            // or a tab that does not match, the model is neither cached nor listed.
            if (category == null || !category.HasSameCategory(model.Category?.Id ?? 0))
            {
                return;
            }

            // Cached at the front to match the row, which goes directly after the selected
            // section.
            TackleGearModelsCache.Insert(0, model);
            await Items.InsertAsync(GetLastIndexOfSelectedItems() + 1, BuildProductItem(model), _cancellationTokenSource.Token);

            if (scrollAfterInserting)
            {
                ScrollToGearSummaryItem(model.Id);
            }
        }

        private async Task RemoveModelAsync(string gearId)
        {
            // The cache and Items are updated independently, so a row without a cached model is
            // still removed.
            var model = TackleGearModelsCache.FirstOrDefault(m => m.Id == gearId);
            if (model != null)
            {
                TackleGearModelsCache.Remove(model);
            }

            // Only rows outside the selection section with that gear id are removed.
            await Items.RemoveItemsAsync(i => i is GearSummaryItemViewModel g && !g.IsInSelectionSection && g.GearSummary?.Id == gearId, _cancellationTokenSource.Token);
        }

        private Task ShowGearDetailsAsync(IFAItem item)
            => ExecuteProtected(async () =>
            {
                // Rows that are not gear, or that have no summary, open nothing.
                if (item is GearSummaryItemViewModel gearItem && gearItem.GearSummary != null)
                {
                    await _detailsNavigationService.ShowDetailsAsync(gearItem.GearSummary);
                }
            });

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // If the view is destroyed without finishing, the subscriptions stay active.
            if (viewFinishing)
            {
                Messenger.Unsubscribe<TackleGearProductMessage>(_productMessageToken);
                Messenger.Unsubscribe<MyTackleBoxChangedMessage>(_tackleBoxChangedToken);
            }
        }
    }
}
