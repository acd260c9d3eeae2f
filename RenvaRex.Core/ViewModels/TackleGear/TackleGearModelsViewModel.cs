/*
 * Lists tackle gear products for the category and product group held in a product builder, loading
 * them from the tackle gear service in pages of 50. The builder and breadcrumb arrive through
 * Prepare or are restored from the saved bundle. Initialize then creates a search mediator and
 * loads data through it. DefaultFlowAsync resets the list to a breadcrumb header and loads the
 * first page, and RequestMoreData appends further pages while the service keeps returning a
 * pagination token. Messenger subscriptions keep shown rows in step with products that are
 * created, updated, deleted or reviewed, and with changes to the user's tackle box. Items and the
 * accumulated product summaries are shared by all these paths, which also decide whether an
 * empty-state message or a trailing create-custom-gear row is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Messages.TackleGear;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.Searches.Utils;
using RenvaRex.Core.ViewModels.TackleGear.Search;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Strings = RenvaRex.Core.Resources.Strings;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    public class TackleGearModelsViewModel : BaseViewModel,
        ITackleGearSearchableViewModel,
        IMvxViewModel<TackleGearModelsViewModel.Parameters>,
        ITackleGearSelectionClosableViewModel
    {
        /// <summary>
        /// Key under which the serialized navigation parameters are saved to and restored from the
        /// bundle.
        /// </summary>
        private const string BundleKey = $"{nameof(TackleGearModelsViewModel)}BundleKey";
        private const int PAGE_SIZE = 50;
        private readonly MvxSubscriptionToken _itemCreatedOrDeletedToken;
        private readonly MvxSubscriptionToken _tackleBoxItemsChangedToken;
        private readonly ITackleGearService _tackleGearService;
        private readonly ITackleGearListItemBuilder _listItemBuilder;
        private readonly ITackleGearProductSearchViewModelComponent _tackleGearSearchComponent;
        private readonly ISearchMediatorFactory _searchMediatorFactory;
        private readonly IDetailsNavigationService _detailsNavigationService;
        private readonly IReviewSummaryUpdater _reviewSummaryUpdater;
        private string _breadCrumb;
        private Parameters _parameters;
        /// <summary>
        /// Next-page token from the service; null before the first page and after a reset, and
        /// empty or whitespace once there are no more pages.
        /// </summary>
        private string _paginationToken;
        /// <summary>
        /// Starts true so RequestMoreData does nothing until a load returns a non-empty token.
        /// </summary>
        private bool _reachedDataEnd = true;
        /// <summary>
        /// Replaced on every DefaultFlowAsync; linked to AliveToken so loads also stop once the
        /// view model's lifetime ends.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private ISearchMediator _searchMediator;
        private MvxSubscriptionToken _reviewMessageToken;
        /// <summary>
        /// Every summary loaded so far across pages; drives the empty-state check and review
        /// updates.
        /// </summary>
        private IList<TackleGearProductSummary> _gearProducts;
        private TackleGearCategoryTag _categoryTag;
        
        /// <summary>
        /// Set by a caller awaiting this screen; cancelled in ViewDestroy if the view finishes
        /// before it completes.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };
        public IMvxCommand<ITackleGearItemViewModel> ItemSelectedCommand { get; }
        public IMvxCommand AddCustomItemCommand { get; }
        public IMvxAsyncCommand AddTackleGearCommand { get; }
        public IMvxAsyncCommand RequestMoreDataCommand { get; }
        public IMvxCommand CloseTackleGearSelectionViewsCommand { get; }
        public TackleGearProductBuilder ProductBuilder { get; set; } = new TackleGearProductBuilder();
        public FAObservableCollection<ITackleGearItemViewModel> Items { get; } = new FAObservableCollection<ITackleGearItemViewModel>();
        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public bool ReachedDataEnd
        {
            get => _reachedDataEnd;
            set => SetProperty(ref _reachedDataEnd, value);
        }

        public ISearchMediator SearchMediator
        {
            get => _searchMediator;
            set => SetProperty(ref _searchMediator, value);
        }

        /// <summary>
        /// Null if the mediator from the factory does not implement ITackleGearSearchMediator.
        /// </summary>
        public ITackleGearSearchMediator TackleGearSearchMediator => SearchMediator as ITackleGearSearchMediator;
        public bool IsPicker => false;
        public TackleGearCategoryTag CategoryTag
        {
            get => _categoryTag;
            set => SetProperty(ref _categoryTag, value);
        }

        public TackleGearModelsViewModel(ICoreServices coreServices,
            ITackleGearService tackleGearService,
            ITackleGearListItemBuilder listItemBuilder,
            ITackleGearProductSearchViewModelComponent tackleGearSearchComponent,
            IMessageViewModelComponent messageViewModelComponent,
            ISearchMediatorFactory searchMediatorFactory,
            IDetailsNavigationService detailsNavigationService,
            IReviewSummaryUpdater reviewSummaryUpdater) : base(coreServices)
        {
            _tackleGearService = tackleGearService;
            _listItemBuilder = listItemBuilder;
            _tackleGearSearchComponent = tackleGearSearchComponent;
            MessageViewModelComponent = messageViewModelComponent;
            _searchMediatorFactory = searchMediatorFactory;
            _detailsNavigationService = detailsNavigationService;
            _reviewSummaryUpdater = reviewSummaryUpdater;

            AddTackleGearCommand = new FAMvxAsyncCommand(AddTackleGearAsync);
            CloseTackleGearSelectionViewsCommand =
               new FAMvxAsyncCommand(() => NavigationService.CloseNavigationGroupOrThisIfNotPossible(ProtectedExecuter, Log, BackCommand));
            RequestMoreDataCommand = new FAMvxAsyncCommand(() => RequestMoreData(), null, true);
            ItemSelectedCommand = new FAMvxAsyncCommand<ITackleGearItemViewModel>(ItemSelected);

            ViewName = Strings.ModelName;
            // The subscription tokens are kept in fields so ViewDestroy can dispose them when the
            // view finishes.
            _itemCreatedOrDeletedToken = Messenger.SubscribeOnMainThread<TackleGearProductMessage>(OnProductMessageReceived);
            _tackleBoxItemsChangedToken = Messenger.SubscribeOnMainThread<MyTackleBoxChangedMessage>(m => OnMyTackleBoxChanged(m));
            // Gives RequestMoreData and the item handlers a token before DefaultFlowAsync has
            // created its own.
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
            _reviewMessageToken = Messenger.SubscribeOnMainThread<Utilities.Messages.Reviews.ReviewMessage>(OnReviewMessage);
        }

        /// <summary>
        /// Reapplies parameters only when they already exist, such as after
        /// OnSerializedDataRestored has filled them from the bundle.
        /// </summary>
        public override void Prepare()
        {
            if (_parameters != null)
            {
                AssignFromParameters(_parameters);
            }
        }

        public void Prepare(Parameters parameters)
        {
            // Kept so SaveStateToBundle can serialize them.
            _parameters = parameters;
            AssignFromParameters(_parameters);
        }

        private void AssignFromParameters(Parameters parameters)
        {
            // Both builder and breadcrumb are required; a missing one throws ArgumentNullException
            // before any state is changed.
            ProductBuilder = parameters.ProductBuilder ?? throw new ArgumentNullException(nameof(parameters.ProductBuilder));
            _breadCrumb = parameters.Breadcrumb ?? throw new ArgumentNullException(nameof(parameters.Breadcrumb));
            
            // The tag takes the builder's category as it is at this moment.
            CategoryTag = new TackleGearCategoryTag()
            {
                Category = ProductBuilder.Category,
            };
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            SearchMediator = _searchMediatorFactory.Create(this, _tackleGearSearchComponent, MessageViewModelComponent);
            // The filter reads the builder on each search, so search arguments are limited to the
            // current category's Id and left unfiltered when there is no category.
            TackleGearSearchMediator?.SetSearchDelayedArgsFilter(args =>
            {
                if (ProductBuilder?.Category != null)
                {
                    args.CategoryIds = new List<int>()
                    {
                        ProductBuilder.Category.Id
                    };
                }
            });

            // After a cancelled search, the empty-state message appears if nothing has been
            // loaded.
            SearchMediator.OnAfterSearchCancelled = () => CheckEmptyAndShowMessage();
            MessageViewModelComponent.Initialize(SearchMediator);
            await SearchMediator.LoadDataAsync();
        }
        
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // _parameters is stored as JSON and read back in OnSerializedDataRestored under the
            // same key.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }
        
        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
        }
        
        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Cancelling the pending completion source stops an awaiting caller from waiting on a
            // screen that is gone.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled();
            base.ViewDestroy(viewFinishing);
            // The subscriptions are released and the product group is cleared only when the view
            // is finishing, so a recreated view keeps them.
            if (viewFinishing)
            {
                _tackleBoxItemsChangedToken?.Dispose();
                _itemCreatedOrDeletedToken?.Dispose();
                _reviewMessageToken?.Dispose();
                ProductBuilder?.ClearProductGroup();
            }
        }

        public async Task DefaultFlowAsync()
        {
            // Marking the end first makes RequestMoreData ignore scroll requests while the list is
            // being reset.
            ReachedDataEnd = true;
            // Cancelling the old source makes any in-flight load for the previous list drop its
            // results.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
            _paginationToken = null;
            // The list is replaced by a single header row showing the breadcrumb before the first
            // page loads.
            await Items.SwitchToAsync(new List<ITackleGearItemViewModel>
            {
                new TackleGearHeaderItemViewModel(_breadCrumb)
            }, _cancellationTokenSource.Token);
            await LoadDataAsync(_cancellationTokenSource.Token);
        }

        private async Task LoadDataAsync(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return;

            // Category and product group must be set on the builder, while the manufacturer is
            // optional and passed as null when absent.
            var productGroup = ProductBuilder.ProductGroup;
            var category = ProductBuilder.Category;
            var (productGroups, token) = await _tackleGearService.GetProducts(PAGE_SIZE,
                _paginationToken, cancellationToken,
                category.Id, productGroup.Id, productGroup.Description, 
                ProductBuilder?.Manufacturer?.Description, ProductBuilder?.Manufacturer?.Id);
            // A cancelled load stops here, so its page neither joins the products nor moves the
            // next-page token.
            if (cancellationToken.IsCancellationRequested)
                return;

            // The first page, or the first one after ClearItems, becomes the list; later pages are
            // appended to it.
            if (_gearProducts ==null || !_gearProducts.Any())
            {
                _gearProducts = productGroups;
            }
            else
            {
                _gearProducts = _gearProducts.Concat(productGroups).ToList();
            }
            
            
            _paginationToken = token;

            // For example, a token of "p2" leaves ReachedDataEnd false and adds a loading row,
            // while a null token ends paging.
            ReachedDataEnd = string.IsNullOrWhiteSpace(_paginationToken);
            
            // Rows are built only for the page just received, since earlier pages are already in
            // Items.
            var listData = BuildListDataItems(productGroups);
            CheckEmptyAndShowMessage();
            if (!ReachedDataEnd)
                listData.Add(new TackleGearLoadingItemViewModel());

            await Items.AddRangeAsync(listData, _cancellationTokenSource.Token, i => i is TackleGearLoadingItemViewModel);

            // The create-custom-gear row is added after the last page only when something was
            // found; otherwise the empty-state message covers that action.
            if (ReachedDataEnd && _gearProducts != null && _gearProducts.Any())
            {
                await Items.AddAsync(new FAListCreateCustomTackleGearItem(TackleGearSearchMediator.AddCustomTackleGearCommand), cancellationToken);
            }
        }

        /// <summary>
        /// Runs under ExecuteProtected and returns at once when no further page exists.
        /// </summary>
        private Task RequestMoreData() => ExecuteProtected(async () =>
        {
            if (ReachedDataEnd)
                return;
            await LoadDataAsync(_cancellationTokenSource.Token);
        });

        /// <summary>
        /// Each summary becomes a row wired to the mediator's add-to-tackle-box command.
        /// </summary>
        private IList<ITackleGearItemViewModel> BuildListDataItems(IList<TackleGearProductSummary> tackleGearProductGroups) => tackleGearProductGroups
            .Select(x => _listItemBuilder.BuildDataItem(x, TackleGearSearchMediator.AddToMyTackleBoxCommand)).Cast<ITackleGearItemViewModel>().ToList();

        /// <summary>
        /// Builds the no-models row for a product group, using the tackle gear placeholder image
        /// and the builder's category Id.
        /// </summary>
        private TackleGearMessageItemViewModel CreateEmptyMessageRow(string productGroupName) =>
           new TackleGearMessageItemViewModel(string.Format(Strings.ThereAreNoXForY, Strings.Models.ToLower(), productGroupName), 
               EntityType.TackleGear.GetNoEntitiesPlaceholder(), ProductBuilder.Category?.Id, true);
        
        /// <summary>
        /// Shows the no-results message only when no product has been loaded; its action opens the
        /// custom gear screen.
        /// </summary>
        public void CheckEmptyAndShowMessage()
        {
            if (_gearProducts == null || !_gearProducts.Any())
                MessageViewModelComponent.Show(Strings.NoResults, Strings.CantFindTackleGearMessage, null,
                    Strings.CreateCustomGear, AddTackleGearAsync, AMVImageSize.Normal, ImageStyle.Circle, null, null);
        }

        /// <summary>
        /// Only gear summary rows with a non-empty Id open details; header, loading and message
        /// rows are ignored.
        /// </summary>
        private async Task ItemSelected(ITackleGearItemViewModel item) => await ExecuteProtected(async () =>
        {
            if (item is GearSummaryItemViewModel gearSummaryItem)
            {
                if (!string.IsNullOrEmpty(gearSummaryItem.GearSummary?.Id))
                    await _detailsNavigationService.ShowDetailsAsync(gearSummaryItem.GearSummary);
                return;
            }
        });

        /// <summary>
        /// Opens the custom tackle screen with a product built from the current builder state.
        /// </summary>
        public async Task AddTackleGearAsync()
        {
            var addCustomTackleParameters = new AddCustomTackleViewModel.Parameters
            {
                Product = ProductBuilder.Build(false)
            };
            await NavigationService.Navigate<AddCustomTackleViewModel, AddCustomTackleViewModel.Parameters>(addCustomTackleParameters);
        }
        
        protected void OnMyTackleBoxChanged(MyTackleBoxChangedMessage message)
        {
            UpdateProduct(message.GearSummary);
        }
        
        /// <summary>
        /// Created and deleted products are handled asynchronously under ExecuteProtected, updates
        /// synchronously; other operations are ignored.
        /// </summary>
        private void OnProductMessageReceived(TackleGearProductMessage message)
        {
            switch (message.Operation)
            {
                case TackleGearOperation.Created:
                    ExecuteProtected(async () => await InsertNewProduct(message.TackleGear));
                    return;
                case TackleGearOperation.Updated:
                    UpdateProduct(message.TackleGear.ToGearSummary());
                    return;
                case TackleGearOperation.Deleted:
                    ExecuteProtected(async () => await DeleteProduct(message.TackleGear));
                    return;
            }
        }
             
        /// <summary>
        /// Adds a newly created product as a row, removing any message rows and hiding the
        /// empty-state message first.
        /// </summary>
        private async Task InsertNewProduct(TackleGearProduct tackleGearProduct)
        {
            var tackleGearProductSummary = tackleGearProduct.ToTackleGearProductSummary(true);
            await RemoveEmptyMessageIfNeeded();
            MessageViewModelComponent.ShowMessage = false;
            var itemVM = _listItemBuilder.BuildDataItem(tackleGearProductSummary, TackleGearSearchMediator.AddToMyTackleBoxCommand);
            // With a create-custom row present the new row goes just before the last item, e.g.
            // [header, A, custom] with Count 3 inserts at index 2.
            if (Items.Any(i => i is FAListCreateCustomTackleGearItem))
                await Items.InsertAsync(Items.Count - 1, itemVM, _cancellationTokenSource.Token);
            else
            {
                await Items.AddAsync(itemVM, _cancellationTokenSource.Token);
                // Without a create-custom row, one is appended only if paging has ended.
                if (ReachedDataEnd)
                {
                    await Items.AddAsync(new FAListCreateCustomTackleGearItem(TackleGearSearchMediator.AddCustomTackleGearCommand), _cancellationTokenSource.Token);
                }
            }
        }          

        /// <summary>
        /// Exceptions are logged and not rethrown, as this runs from messenger handlers.
        /// </summary>
        private void UpdateProduct(GearSummary gearSummary)
        {
            try
            {
                if (Items?.Any() == true)
                    UpdateProduct(Items, gearSummary);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        private void UpdateProduct(IEnumerable<ITackleGearItemViewModel> items,
            GearSummary tackleGearProductSummary)
        {
            // Only the first row with a matching Id is updated; products not shown are ignored.
            var item = items.OfType<GearSummaryItemViewModel>().FirstOrDefault(x => x.Id == tackleGearProductSummary.Id);
            if (item == null)
                return;
            item.Update(tackleGearProductSummary, TackleGearSearchMediator.AddToMyTackleBoxCommand);
            // Refreshes the row's action from whether the product is now in the user's tackle box.
            item.UpdateAction(false, tackleGearProductSummary.InUserTackleBox);
        }

        private async Task RemoveEmptyMessageIfNeeded()
        {
            await Items.RemoveItemsAsync(x => x is TackleGearMessageItemViewModel, _cancellationTokenSource.Token);
        }

        private async Task DeleteProduct(TackleGearProduct tackleGearProduct)
        {
            var item = Items.FirstOrDefault(x => x is GearSummaryItemViewModel gearSummaryItem && gearSummaryItem.GearSummary.Id == tackleGearProduct.Id);
            await Items.RemoveAsync(item, _cancellationTokenSource.Token);
            // A count of one means only the header is left, e.g. [header, X] after removing X, so
            // the no-models row for the product group is added.
            if (Items.Count == 1)
            {
                await Items.AddAsync(CreateEmptyMessageRow(ProductBuilder.ProductGroup.Description), _cancellationTokenSource.Token);
            }
        }

        public TackleGearProduct BuildCurrentProduct() => ProductBuilder.Build(false);

        /// <summary>
        /// No product counts as selected in this list.
        /// </summary>
        public bool HasItemSelected(string id) => false;

        /// <summary>
        /// Clears both the rows and the loaded summaries, so the next page load starts a new list.
        /// </summary>
        public async Task ClearItems(CancellationToken cancellationToken)
        {
            await Items.ClearAsync(cancellationToken);
            _gearProducts?.Clear();
        }

        /// <summary>
        /// A review is applied only when its product is both loaded and shown as a row; the updater
        /// changes the summary and the row is then refreshed from it.
        /// </summary>
        private void OnReviewMessage(Utilities.Messages.Reviews.ReviewMessage message) => ExecuteProtected(() =>
        {
            var gearProduct = _gearProducts?.FirstOrDefault(m => m.Id == message.EntityId);
            if (Items?.FirstOrDefault(i => (i as GearSummaryItemViewModel)?.Id == message.EntityId) is GearSummaryItemViewModel && gearProduct != null)
            {
                _reviewSummaryUpdater.Update(gearProduct, message);
                UpdateProduct(gearProduct.ToGearSummary());
            }
        });

        /// <summary>
        /// Navigation parameters that are serialized into the bundle; both properties are required
        /// by AssignFromParameters.
        /// </summary>
        public class Parameters
        {
            public TackleGearProductBuilder ProductBuilder { get; set; }
            public string Breadcrumb { get; set; }
        }
    }
}
