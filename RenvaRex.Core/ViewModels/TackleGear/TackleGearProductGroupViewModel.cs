/*
 * Pages through one manufacturer's product groups in one category, using the product builder given
 * by Prepare or restored from the saved bundle. Initialize shows a breadcrumb header and a
 * placeholder and then loads the first page. RequestMoreData continues either that list or the
 * search component's results, depending on whether a search term is set. Tapping a group extends
 * the builder with that group and opens its models under a longer breadcrumb. The add command
 * opens custom gear creation with the product the builder builds.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.TackleGear.Search;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    /// <summary>
    /// Lists the product groups of the chosen manufacturer in the chosen category, page by page,
    /// with a search. Tapping a group opens its models; the toolbar adds custom gear.
    /// </summary>
    public class TackleGearProductGroupViewModel
        : FAListViewModel,
        IMvxViewModel<TackleGearProductGroupViewModel.Parameters>,
        ITackleGearSelectionClosableViewModel
    {
        private const int PAGE_SIZE = 50;
        /// <summary>
        /// Bundle key under which the serialized parameters are saved and recognized on restore.
        /// </summary>
        private const string BundleKey = nameof(TackleGearProductGroupViewModel) + "BundleKey";

        private readonly ITackleGearService _tackleGearService;
        private readonly ITackleGearListItemBuilder _listItemBuilder;
        private readonly ITackleGearProductGroupSearchComponent _searchComponent;
        private Parameters _parameters;
        private CancellationTokenSource _searchCancellationTokenSource;
        /// <summary>
        /// Running id for built group rows, reset only in Initialize. Example: a first page of 50
        /// gets ids 0 to 49, and the next page starts at 50.
        /// </summary>
        private int _listItemId;

        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };
        protected override string MessageIcon => "empty_tackle_box";

        public override FAObservableCollection<IFAItem> SearchItems { get; } = new FAObservableCollection<IFAItem>();

        public TackleGearProductBuilder ProductBuilder => _parameters?.ProductBuilder;
        public string SearchTerm { get; private set; }

        public IMvxAsyncCommand AddTackleGearCommand { get; }
        public IMvxCommand CloseTackleGearSelectionViewsCommand { get; }

        public TackleGearProductGroupViewModel(
            ICoreServices coreServices,
            IMvxHelper mvxHelper,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
            ITackleGearService tackleGearService,
            ITackleGearListItemBuilder listItemBuilder,
            ITackleGearProductGroupSearchComponent searchComponent)
            : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            _tackleGearService = tackleGearService;
            _listItemBuilder = listItemBuilder;
            _searchComponent = searchComponent;
            // The component gets this view model in the constructor, before Prepare supplies the
            // builder.
            _searchComponent.Initialize(this);

            AddTackleGearCommand = new FAMvxAsyncCommand(AddTackleGearAsync);
            // Closes the whole navigation group when possible, otherwise this view.
            CloseTackleGearSelectionViewsCommand = new FAMvxAsyncCommand(() => NavigationService.CloseNavigationGroupOrThisIfNotPossible(ProtectedExecuter, Log, BackCommand));

            ViewName = Strings.ModelName;
        }

        public void Prepare(Parameters parameter)
        {
            // Every load, search and navigation reads the builder, so it must be given.
            _parameters = parameter ?? throw new ArgumentNullException(nameof(parameter));
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            try
            {
                // Resetting the row ids and cursor makes a repeated Initialize start again from
                // the first page.
                _listItemId = 0;
                _paginationToken = null;
                await Items.SwitchToAsync(new List<IFAItem>
                {
                    new FAListHeaderItem { Title = _parameters.Breadcrumb },
                    new FAListPlaceholderItem()
                }, _cancellationTokenSource.Token);

                await LoadPageAsync(_cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                await ShowInlineError(ex);
            }
        }

        /// <summary>
        /// A blank term clears the search; any other term searches the groups of this manufacturer
        /// and category after a short delay.
        /// </summary>
        public override async Task SearchAsync(string searchTerm)
        {
            searchTerm = searchTerm?.Trim();
            // An unchanged trimmed term does nothing, so adding a trailing space does not search
            // again. The first empty term still differs from the initial null and clears.
            if (SearchTerm == searchTerm)
            {
                return;
            }

            SearchTerm = searchTerm;
            // Cancelled before either branch, so clearing also stops a pending delayed search.
            _searchCancellationTokenSource?.Cancel();

            if (string.IsNullOrEmpty(searchTerm))
            {
                await _searchComponent.ClearAsync(AliveToken);
                return;
            }

            // Linked to AliveToken, so leaving the view also cancels the search.
            _searchCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
            _searchComponent.SearchDelayed(new TackleGearSearchArgs
            {
                SearchTerm = searchTerm,
                CategoryIds = new List<int> { ProductBuilder.Category.Id },
                ManufacturerId = ProductBuilder.Manufacturer.Id,
                ManufacturerName = ProductBuilder.Manufacturer.Description,
            }, null, _searchCancellationTokenSource.Token);
        }

        protected override Task RequestMoreData(CancellationToken cancellationToken)
            => string.IsNullOrEmpty(SearchTerm)
                ? LoadPageAsync(cancellationToken)
                : _searchComponent.RequestMoreData(_searchCancellationTokenSource?.Token ?? cancellationToken);

        private async Task LoadPageAsync(CancellationToken cancellationToken)
        {
            var (groups, paginationToken) = await _tackleGearService.GetProductGroups(
                ProductBuilder.Category.Id,
                PAGE_SIZE,
                _paginationToken,
                ProductBuilder.Manufacturer.Description,
                ProductBuilder.Manufacturer.Id,
                null,
                cancellationToken);

            // A cancelled load leaves the cursor and the rows untouched.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            _paginationToken = paginationToken;
            ReachedDataEnd = string.IsNullOrWhiteSpace(paginationToken);

            var items = (groups ?? new List<TackleProductGroup>())
                .Select(g => (IFAItem)_listItemBuilder.BuildDataItem(g, _listItemId++))
                .ToList();

            // The empty message is added only when this page is empty and no FAListDataItem is
            // listed yet, so an empty last page after earlier pages adds nothing.
            if (!items.Any() && !Items.OfType<FAListDataItem>().Any())
            {
                items.Add(new FAListMessageItem
                {
                    Title = string.Format(Strings.ThereAreNoXForY, "product groups", ProductBuilder.Manufacturer.Description),
                    Image = MessageIcon
                });
            }

            if (!ReachedDataEnd)
            {
                items.Add(new FAListPlaceholderItem());
            }

            await Items.AddRangeAsync(items, cancellationToken, i => i is FAListPlaceholderItem);
        }

        protected override async Task ShowDetail(FAListDataItem item)
        {
            // The title is used both in the builder and in the next breadcrumb.
            var title = (string)item.Title;
            await NavigationService.Navigate<TackleGearModelsViewModel, TackleGearModelsViewModel.Parameters>(new TackleGearModelsViewModel.Parameters
            {
                ProductBuilder = ProductBuilder.WithProductGroup(item.Id, title),
                Breadcrumb = $"{_parameters.Breadcrumb}/{title}"
            });
        }

        private Task AddTackleGearAsync()
            => ExecuteProtected(async () =>
            {
                await NavigationService.Navigate<AddCustomTackleViewModel, AddCustomTackleViewModel.Parameters>(new AddCustomTackleViewModel.Parameters
                {
                    Product = ProductBuilder.Build(false)
                });
            });

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // The parameters are saved as JSON so that restoring the view can rebuild the product
            // builder and breadcrumb.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                // Only this view's own key is read; other keys are ignored here.
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
            }
        }

        public class Parameters
        {
            public TackleGearProductBuilder ProductBuilder { get; set; }
            public string Breadcrumb { get; set; }
        }
    }
}
