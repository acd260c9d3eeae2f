/*
 * Drives a paged list of tackle gear manufacturers for a product being assembled by a
 * TackleGearProductBuilder, in one of two modes. When not a picker, choosing a brand adds it to
 * the builder and navigates on to product groups. In picker mode, choosing a brand closes the view
 * and returns it as a Result. Parameters supply the list mode and builder, and Initialize creates
 * a search mediator matching the mode and asks it to load data. DefaultFlowAsync and
 * ReloadDataAsync reset the list and call LoadDataAsync, which shares _paginationToken,
 * _listItemId and _cancellationTokenSource with RequestMoreData. Any TackleGearProductMessage
 * triggers a full refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Messages.TackleGear;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Utils;
using RenvaRex.Core.ViewModels.TackleGear.Search;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    public class TackleGearManufacturerViewModel :
        FAListViewModel,
        ITackleGearSearchableViewModel,
        IMvxViewModel<TackleGearManufacturerViewModel.Parameters>,
        IMvxViewModelResult<TackleGearManufacturerViewModel.Result>,
        ITackleGearSelectionClosableViewModel
    {
        /// <summary>
        /// Page size sent to the service on every manufacturer fetch.
        /// </summary>
        private const int PAGE_SIZE = 50;

        /// <summary>
        /// Key for the serialized Parameters in the bundle; BundleKeys lists it, and
        /// OnSerializedDataRestored matches against it.
        /// </summary>
        private const string BundleKey = "TackleGearManufacturerViewModelBundleKey";
        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };

        /// <summary>
        /// Kept so the product-message subscription can be disposed when the view finishes.
        /// </summary>
        private readonly MvxSubscriptionToken _itemCreatedOrDeletedToken;
        private readonly Newtonsoft.Json.JsonSerializerSettings _jsonServiceSettings;
        private readonly ITackleGearService _tackleGearService;
        private readonly ITackleGearListItemBuilder _listItemBuilder;
        private readonly ITackleGearProductSearchViewModelComponent _tackleGearSearchComponent;
        private readonly ITackleGearManufacturerSearchComponent _tackleGearManufacturerSearchComponent;
        private ISearchMediatorFactory _searchMediatorFactory { get; }

        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public bool IsNotPicker => !IsPicker;

        private string _breadCrumb;
        private Parameters _parameters;
        private int _listItemId;
        private ISearchMediator _searchMediator;
        private TackleGearCategoryTag _categoryTag;

        public IMvxAsyncCommand AddTackleGearCommand { get; }
        public IMvxCommand CloseTackleGearSelectionViewsCommand { get; }

        public TackleGearProductBuilder ProductBuilder { get; set; } = new TackleGearProductBuilder();

        public override FAObservableCollection<IFAItem> SearchItems { get; } = new FAObservableCollection<IFAItem>();

        public TackleGearManufacturerViewModel(
            ICoreServices coreServices,
            IMvxHelper mvxHelper,
            ITackleGearService tackleGearService,
            ITackleGearListItemBuilder listItemBuilder,
            ITackleGearProductSearchViewModelComponent tackleGearSearchComponent,
            ITackleGearManufacturerSearchComponent tackleGearManufacturerSearchComponent,
            IMessageViewModelComponent messageViewModelComponent,
            ISearchMediatorFactory searchMediatorFactory,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent
            )
            : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            _tackleGearService = tackleGearService;
            _listItemBuilder = listItemBuilder;
            _tackleGearSearchComponent = tackleGearSearchComponent;
            _tackleGearManufacturerSearchComponent = tackleGearManufacturerSearchComponent;
            _searchMediatorFactory = searchMediatorFactory;
            MessageViewModelComponent = messageViewModelComponent;
            AddTackleGearCommand = new FAMvxAsyncCommand(() => AddTackleGearAsync(false));
            CloseTackleGearSelectionViewsCommand = new FAMvxAsyncCommand(() => NavigationService.CloseNavigationGroupOrThisIfNotPossible(ProtectedExecuter, Log, BackCommand));

            _itemCreatedOrDeletedToken = Messenger.SubscribeOnMainThread<TackleGearProductMessage>(async _ => await RefreshAsync());

            ViewName = Strings.Brand;
        }

        /// <summary>
        /// TackleSearchMediator and ManufacturerSearchMediator are computed from this property, so
        /// the setter raises change notifications for them as well.
        /// </summary>
        public ISearchMediator SearchMediator
        {
            get => _searchMediator;
            set
            {
                SetProperty(ref _searchMediator, value);
                RaisePropertyChanged(() => TackleSearchMediator);
                RaisePropertyChanged(() => ManufacturerSearchMediator);
            }
        }

        /// <summary>
        /// Each cast yields null when the current mediator does not implement that interface.
        /// </summary>
        public ITackleGearSearchMediator TackleSearchMediator => SearchMediator as ITackleGearSearchMediator;
        public ITackleGearManufacturerSearchMediator ManufacturerSearchMediator => SearchMediator as ITackleGearManufacturerSearchMediator;

        public TackleGearCategoryTag CategoryTag
        {
            get => _categoryTag;
            set
            {
                SetProperty(ref _categoryTag, value);
            }
        }

        /// <summary>
        /// Reapplies parameters restored from the bundle; when none were stored or restored,
        /// nothing is assigned.
        /// </summary>
        public override void Prepare()
        {
            if (_parameters != null)
            {
                AssignFromParameters(_parameters);
            }
        }

        /// <summary>
        /// Keeps the parameters so SaveStateToBundle can serialize them for later restoration.
        /// </summary>
        public void Prepare(Parameters parameters)
        {
            _parameters = parameters;
            AssignFromParameters(_parameters);
        }

        /// <summary>
        /// Throws ArgumentNullException when no builder is given, and needs ProductBuilder.Category
        /// to be non-null. A category described as "Reels" gives the breadcrumb "/Reels".
        /// </summary>
        private void AssignFromParameters(Parameters parameters)
        {
            ListMode = parameters.ListMode;
            ProductBuilder = parameters.ProductBuilder ?? throw new ArgumentNullException(nameof(ProductBuilder));
            _breadCrumb = "/" + ProductBuilder.Category.Description;
            CategoryTag = new TackleGearCategoryTag { Category = ProductBuilder.Category };
        }

        /// <summary>
        /// The mediator must be assigned before MessageViewModelComponent.Initialize and
        /// LoadDataAsync, since both read SearchMediator. Picker mode uses the manufacturer search
        /// component; otherwise the product search component is used.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            if (IsPicker)
            {
                ITackleGearManufacturerSearchMediator searchMediator = _searchMediatorFactory.Create(this, _tackleGearManufacturerSearchComponent, MessageViewModelComponent);
                SearchMediator = searchMediator;
            }
            else
            {
                var searchMediator = _searchMediatorFactory.Create(this, _tackleGearSearchComponent, MessageViewModelComponent);

                // The filter runs when each delayed search fires and restricts it to the builder's
                // category id; a missing category leaves CategoryIds untouched.
                searchMediator.SetSearchDelayedArgsFilter(args =>
                {
                    if (!IsPicker)
                    {
                        if (ProductBuilder?.Category != null)
                        {
                            args.CategoryIds = new List<int> { ProductBuilder.Category.Id };
                        }
                    }
                });

                SearchMediator = searchMediator;
            }
            MessageViewModelComponent.Initialize(SearchMediator);
            await SearchMediator.LoadDataAsync();
        }

        /// <summary>
        /// Stores the current _parameters as JSON under BundleKey alongside the base state.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        /// <summary>
        /// Entries under other keys are ignored here; the restored parameters take effect in the
        /// parameterless Prepare.
        /// </summary>
        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
            }
        }

        /// <summary>
        /// Disposing the mediator and token and cancelling the load happen only on a finishing
        /// destroy, so a view destroyed and recreated keeps its subscriptions.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Only when the view is finishing does the view model stop reacting to search and
            // product messages and cancel pending loads.
            base.ViewDestroy(viewFinishing);
            if (viewFinishing)
            {
                SearchMediator?.Dispose();
                _itemCreatedOrDeletedToken?.Dispose();
                _cancellationTokenSource?.Cancel();
            }
        }

        /// <summary>
        /// Cancels any running load and links a new source to AliveToken, so both a later reset and
        /// the end of the view's life cancel this one. _listItemId restarts at 0. Unlike
        /// ReloadDataAsync, _paginationToken is left as it is, so the first page is requested only
        /// when that token is already null.
        /// </summary>
        public async Task DefaultFlowAsync()
        {
            ReachedDataEnd = true;
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

            _listItemId = 0;

            // Replaces the list with a breadcrumb header and a placeholder before the fetch.
            await Items.SwitchToAsync(new List<IFAItem>
            {
                new FAListHeaderItem
                {
                    Title = _breadCrumb
                },
                new FAListPlaceholderItem()
            }, _cancellationTokenSource.Token);

            await LoadDataAsync(_cancellationTokenSource.Token);
        }

        /// <summary>
        /// isFirstPage is decided before the fetch from the stored token. In picker mode no
        /// category id is sent, so manufacturers of every category are requested.
        /// </summary>
        private async Task LoadDataAsync(CancellationToken cancellationToken)
        {
            var category = ProductBuilder.Category;
            bool isFirstPage = _paginationToken == null;

            var (tackleGearManufacturers, paginationToken) = await _tackleGearService.GetManufacturers(
                categoryId: IsPicker ? null : category.Id,
                pageSize: PAGE_SIZE,
                paginationToken: _paginationToken,
                cancellationToken: cancellationToken);

            // A superseded or cancelled load drops its results without storing the returned token.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            _paginationToken = paginationToken;
            // The end is reached when the service returns a null or blank token.
            ReachedDataEnd = string.IsNullOrWhiteSpace(_paginationToken);

            var items = new List<IFAItem>();
            // Only the first page gets the leading item, which is the brand-is-missing entry in
            // picker mode or the custom-brand entry otherwise. It takes the next _listItemId,
            // normally 0.
            if (isFirstPage)
            {
                items.Add(IsPicker ? _listItemBuilder.BuildBrandIsMissingDataItem(_listItemId++) : _listItemBuilder.BuildMyOwnCustomGearBrandDataItem(_listItemId++));
            }
            items.AddRange(BuildListDataItems(tackleGearManufacturers));

            // The first page always holds the leading item, so this message appears only for a
            // later page that returns no manufacturers.
            if (!items.Any())
            {
                items.Add(new FAListMessageItem
                {
                    Title = string.Format(Strings.ThereAreNoXForY, Strings.Manufacturers.ToLower(), category.Description),
                    Image = MessageIcon
                });
            }

            // A trailing placeholder is added only while more pages remain.
            if (!ReachedDataEnd)
            {
                items.Add(new FAListPlaceholderItem());
            }

            // Uses the token of the current source rather than the parameter, so a reset started
            // after this fetch also cancels the add.
            await Items.AddRangeAsync(items, _cancellationTokenSource.Token, i => i is FAListPlaceholderItem);

            // The footer is added once, after the last page, and only when the list holds at least
            // one data item. Its text and command depend on which mediator interface
            // SearchMediator implements.
            if (ReachedDataEnd)
            {
                if (Items.Any(i => i is FAListDataItem))
                {
                    if (IsPicker &&
                        SearchMediator is ITackleGearManufacturerSearchMediator tackleGearManufacturerSearchMediator)
                    {
                        await Items.AddAsync(new FAListFooterItem(Strings.CantFindTheBrandMessage, Strings.AddMissingBrand, tackleGearManufacturerSearchMediator.AddMissingBrandCommand), cancellationToken);
                    }
                    else if (SearchMediator is ITackleGearSearchMediator tackleGearSearchMediator)
                    {
                        await Items.AddAsync(new FAListFooterItem(Strings.CantFindTackleGearMessage, Strings.CreateCustomGear, tackleGearSearchMediator.AddCustomTackleGearCommand), cancellationToken);
                    }
                }
            }
        }

        /// <summary>
        /// Continues from the stored _paginationToken with the caller's token; ExecuteProtected
        /// wraps the load.
        /// </summary>
        protected override Task RequestMoreData(CancellationToken cancellationToken) => ExecuteProtected(async () =>
        {
            await LoadDataAsync(cancellationToken);
        });

        /// <summary>
        /// IsRefreshing is cleared in finally, even on failure. A failure is logged and shown, and
        /// the list is cleared.
        /// </summary>
        protected override async Task RefreshAsync()
        {
            try
            {
                IsRefreshing = true;
                await ReloadDataAsync();
            }
            catch (Exception ex)
            {
                await HandleException(ex);
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        private async Task HandleException(Exception ex)
        {
            Log.Exception(ex);
            MessageViewModelComponent.Show(ex);
            await Items.ClearAsync(AliveToken);
        }

        /// <summary>
        /// Clearing _paginationToken makes the next load a first page again. Unlike
        /// DefaultFlowAsync, the list is reset to a single placeholder without a header, and
        /// _listItemId keeps counting instead of restarting.
        /// </summary>
        private async Task ReloadDataAsync()
        {
            MessageViewModelComponent.ShowMessage = false;
            _paginationToken = null;
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

            await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, _cancellationTokenSource.Token);

            await LoadDataAsync(_cancellationTokenSource.Token);
        }

        /// <summary>
        /// Ids come from _listItemId, which increases once per item. ToList runs the projection at
        /// once, so the counter is final on return. For example, after the leading item took 0,
        /// three manufacturers get 1, 2 and 3 and the counter ends at 4.
        /// </summary>
        private IList<IFAItem> BuildListDataItems(IList<TackleGearManufacturer> tackleGearManufacturers)
        {
            return tackleGearManufacturers.Select(x => _listItemBuilder.BuildDataItem(x, _listItemId++)).ToList<IFAItem>();
        }

        /// <summary>
        /// Non-data items go to the base handler. The "MyOwnCustomGear" id starts adding a product
        /// with a custom brand. Any other data item is handled by mode.
        /// </summary>
        protected override async Task ItemSelected(IFAItem item) => await ExecuteProtected(async () =>
        {
            if (item is not FAListDataItem faDataItem)
            {
                await base.ItemSelected(item);
                return;
            }

            if (faDataItem.Id == "MyOwnCustomGear")
            {
                await AddTackleGearAsync(true);
                return;
            }

            if (IsPicker)
            {
                await ItemSelectedOnPickerMode(faDataItem);
            }
            else
            {
                // Adds the chosen manufacturer to the builder and extends the breadcrumb; for
                // example, "/Reels" with title "BrandA" gives "/Reels/BrandA".
                TackleGearProductGroupViewModel.Parameters parameters = new()
                {
                    ProductBuilder = ProductBuilder.WithManufacturer(faDataItem.Id, (string)faDataItem.Title),
                    Breadcrumb = $"{_breadCrumb}/{faDataItem.Title}"
                };
                _ = await NavigationService.Navigate<TackleGearProductGroupViewModel, TackleGearProductGroupViewModel.Parameters>(parameters);
            }
        });

        /// <summary>
        /// "BrandIsMissing" runs the manufacturer mediator's add-missing-brand command, and nothing
        /// happens when that mediator is null. Any other brand cancels pending loads so no page is
        /// appended after closing, then closes with its id and title.
        /// </summary>
        private async Task ItemSelectedOnPickerMode(FAListDataItem faDataItem)
        {
            if (faDataItem.Id == "BrandIsMissing")
            {
                ManufacturerSearchMediator?.AddMissingBrandCommand.Execute(null);
            }
            else
            {
                _cancellationTokenSource?.Cancel();

                await NavigationService.Close(this, new Result(new IdDescription<string>
                {
                    Id = faDataItem.Id,
                    Description = (string)faDataItem.Title
                }));
            }
        }

        /// <summary>
        /// Builds the product with the given custom-brand flag and opens AddCustomTackleViewModel;
        /// the navigation result is discarded.
        /// </summary>
        public async Task AddTackleGearAsync(bool isCustomGearBrand) => await ExecuteProtected(async () =>
        {
            AddCustomTackleViewModel.Parameters parameters = new()
            {
                Product = ProductBuilder.Build(isCustomGearBrand)
            };
            _ = await NavigationService.Navigate<AddCustomTackleViewModel, AddCustomTackleViewModel.Parameters>(parameters);
        });

        /// <summary>
        /// Builds the product without the custom-brand flag.
        /// </summary>
        public TackleGearProduct BuildCurrentProduct()
        {
            return ProductBuilder.Build(false);
        }

        /// <summary>
        /// Always reports no selection, whatever the id.
        /// </summary>
        public bool HasItemSelected(string id)
        {
            return false;
        }

        public async Task ClearItems(CancellationToken cancellationToken)
        {
            await Items.ClearAsync(cancellationToken);
        }

        /// <summary>
        /// The builder that every step reads and extends; ListMode comes from the base type.
        /// </summary>
        public class Parameters : RenvaRex.Core.ViewModels.TackleGear.Parameters
        {
            public TackleGearProductBuilder ProductBuilder { get; set; }
        }

        /// <summary>
        /// Returned when a brand is chosen in picker mode, holding its id and title.
        /// </summary>
        public class Result
        {
            public Result(IdDescription<string> brand)
            {
                Brand = brand;
            }

            public IdDescription<string> Brand { get; }
        }
    }
}
