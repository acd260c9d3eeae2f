/*
 * Search-list screen for adding brands of one type to an entity given by id and entity type.
 * Before any search it shows a header and a placeholder, loads a page of top brands into the
 * shared data manager and adds list items built from that page. Typed and delayed searches and
 * paging go to the search component, which gets this view model at construction. Each item's
 * command adds or removes that brand on the entity through a service chosen by entity type, then
 * publishes a brand message. The three identifying values are saved to the bundle as strings and
 * parsed back on restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Services.Brands;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Brands.Components;
using RenvaRex.Core.ViewModels.Brands.Utils;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Brands
{
    public class BrandsSearchListViewModel
        : FAListSearchViewModel<BrandSearchArgs>,
            IMvxViewModel<BrandsSearchListViewModel.Parameters>
    {
        /// <summary>
        /// Bundle keys under which SaveStateToBundle writes state and which
        /// OnSerializedDataRestored matches when values come back.
        /// </summary>
        private const string BundleKeyEntityId = "EntityProfileBrandsViewModelBundleKey_EntityId";
        private const string BundleKeyEntityType = "EntityProfileBrandsViewModelBundleKey_EntityType";
        private const string BundleKeyBrandType = "EntityProfileBrandsViewModelBundleKey_BrandType";
        /// <summary>
        /// Number of top brands requested for the initial list.
        /// </summary>
        private const int PAGE_SIZE = 10;

        private readonly ICoreServices _coreServices;
        private readonly IBrandsService _brandsService;
        private readonly IRetryableService _retryableService;
        private readonly IBrandsSearchViewModelComponent _brandsSearchComponent;
        private readonly IBrandableEntityServiceFactory _brandableEntityServiceFactory;
        /// <summary>
        /// Not readonly: it is replaced in Prepare and whenever EntityType is restored, because the
        /// service depends on the entity type.
        /// </summary>
        private IBrandableEntityService _brandableEntityService;
        /// <summary>
        /// Holds the brands fetched so far; toggling and item selection look brands up here by id,
        /// and BuildListItems reads its last page.
        /// </summary>
        internal readonly IBrandsDataManager DataManager;

        private BrandType _brandType;

        public string EntityId { get; set; }
        public EntityType EntityType { get; set; }

        public IMvxAsyncCommand<string> SearchNowCommand { get; }
        public IMvxAsyncCommand<FAListDataItem> AddOrRemoveBrandCommand { get; }
        public IMvxAsyncCommand ReportMissingCommand { get; }

        protected override string MessageIcon => "empty_sponsor";
        /// <summary>
        /// Lists the three keys this screen saves and restores.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string>
        {
            BundleKeyEntityId,
            BundleKeyEntityType,
            BundleKeyBrandType
        };
        
        public BrandsSearchListViewModel(ICoreServices coreServices,
            IListItemBuilder listItemBuilder,
            IBrandsDataManager brandsDataManager,
            IBrandsSearchViewModelComponent brandsSearchComponent,
            IBrandsService brandsService,
            IRetryableService retryableService,
            IMvxHelper mvxHelper,
            IBrandableEntityServiceFactory brandableEntityServiceFactory,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent
        ) : base(coreServices, listItemBuilder, mvxHelper, impressionTrackerViewModelComponent)
        {
            DataManager = brandsDataManager;
            _coreServices = coreServices;
            _brandsService = brandsService;
            _retryableService = retryableService;
            _brandableEntityServiceFactory = brandableEntityServiceFactory;
            _brandsSearchComponent = brandsSearchComponent;
            // The component receives this view model here, once the data manager and services are
            // assigned.
            _brandsSearchComponent.Initialize(this);
            
            AddOrRemoveBrandCommand = new FAMvxAsyncCommand<FAListDataItem>(AddOrRemoveBrand);
            ReportMissingCommand = new FAMvxAsyncCommand(ReportMissingAsync);
            SearchNowCommand = new FAMvxAsyncCommand<string>(SearchNow);
        }
        
        public void Prepare(BrandsSearchListViewModel.Parameters parameter)
        {
            _brandType = parameter.BrandType;
            EntityId = parameter.EntityId;
            EntityType = parameter.EntityType;
            // The entity service is set here or when EntityType is restored. It is chosen by
            // EntityType, so adding or removing a brand relies on one of those having run.
            _brandableEntityService = _brandableEntityServiceFactory.Create(EntityType);
        }
        
        /// <summary>
        /// Every search built by the base class carries this screen's brand type.
        /// </summary>
        protected override void FillSearchArgs(BrandSearchArgs args)
        {
            args.BrandType = _brandType;
        }

        /// <summary>
        /// Switching to a header and a placeholder first gives the list content while the top
        /// brands load; clearing the data manager makes LastPage hold only the page fetched here.
        /// The built items are passed with a predicate that matches the placeholder. Any failure
        /// shows an inline error and is logged.
        /// </summary>
        protected override async Task BuildCommonInRegion(CancellationToken cancellationToken, int numberOfItems = 0)
        {
            try
            {
                await Items.SwitchToAsync(new List<IFAItem>
                    {
                        new FAListHeaderItem
                        {
                            Title = "TOP BRANDS"
                        },
                        new FAListPlaceholderItem()
                    }, 
                    cancellationToken);

                DataManager.Clear();
                DataManager.AddPage(await _brandsService.GetTopBrandsAsync(_brandType, EntityId, EntityType, PAGE_SIZE, cancellationToken));
            
                await Items.AddRangeAsync(BuildListItems(), cancellationToken,
                    i => i is FAListPlaceholderItem);
            }
            catch (Exception ex)
            {
                await ShowInlineError(ex);
                Log.Exception(ex);
            }
        }

        public async Task SearchNow(string s)
        {
            // The previous search's token is cancelled before a new one is made; the new source is
            // linked to AliveToken, so it is also cancelled when that token is. Toggling a brand
            // and selecting an item reuse this same source.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

            await _brandsSearchComponent.SearchNow(new BrandSearchArgs
                {
                    BrandType = _brandType,
                    SearchTerm = s
                },
                _cancellationTokenSource.Token);
        }
        
        private async Task AddOrRemoveBrand(FAListDataItem listItem)
        {
            // Only items whose id matches a brand in the data manager are toggled; others are
            // ignored.
            var searchItem = DataManager.GetById(listItem?.Id);
            if (searchItem != null)
            {
                try
                {
                    // The item first shows the state being requested: a brand not yet added shows
                    // as executed while the add call runs.
                    listItem.Action.IsActionExecuted = !searchItem.IsAdded;
                    
                    // The current IsAdded decides the call: true removes the brand from the
                    // entity, false adds it.
                    var success = searchItem.IsAdded
                        ? await _retryableService.ExecuteApiAsync(async () =>
                            await _brandableEntityService.RemoveAsync(EntityId, searchItem.Id,
                                _brandType, _cancellationTokenSource.Token))
                        : await _retryableService.ExecuteApiAsync(async () =>
                            await _brandableEntityService.AddBrandAsync(EntityId, searchItem.Id,
                                _brandType, _cancellationTokenSource.Token));
                    if (success)
                    {
                        // IsAdded flips only after a successful call, and the published message
                        // reports the new state.
                        searchItem.IsAdded = !searchItem.IsAdded;
                        Messenger.Publish(new BrandMessage(this,
                            searchItem,
                            _brandType,
                            searchItem.IsAdded
                                ? BrandMessageAction.Added
                                : BrandMessageAction.Removed));
                    }
                }
                catch (ApiServiceException)
                {
                }
                catch (Exception e)
                {
                    Log.Exception(e);
                }
                finally
                {
                    // Resetting to the real IsAdded undoes the shown state when the call returns
                    // false or throws: a failed add leaves IsAdded false, so the item goes back to
                    // not executed.
                    listItem.Action.IsActionExecuted =
                        searchItem.IsAdded;
                }
            }
        }

        internal IList<IFAItem> BuildListItems()
        {
            // An empty last page gives an empty list; otherwise each brand becomes a data item
            // bound to the toggle command.
            return DataManager.LastPage.Any()
                ? DataManager.LastPage.Select(brand => 
                    _listItemBuilder.BuildDataItem(brand, AddOrRemoveBrandCommand)).ToList<IFAItem>()
                : new List<IFAItem>();
        }

        protected override Task RequestMoreData(CancellationToken cancellationToken)
        {
            // Paging runs through ExecuteProtected and the search component; an
            // InvalidOperationException from it is only logged.
            return ExecuteProtected(async () => 
            {
                try
                {
                    await _brandsSearchComponent.RequestMoreData(cancellationToken);
                }
                catch (InvalidOperationException e)
                {
                    // It's ok to ignore exception here
                    Log.Exception(e);
                }
            });
        }
        
        /// <summary>
        /// Selecting a data item whose id is not a known brand starts a search using that id as the
        /// term; errors are shown inline and logged.
        /// </summary>
        protected override async Task ItemSelected(IFAItem item)
        {
            try
            {
                if (item is FAListDataItem listItem &&
                    DataManager.GetById(listItem.Id) == null)
                {
                    await _brandsSearchComponent.SearchNow(new BrandSearchArgs
                        {
                            BrandType = _brandType,
                            SearchTerm = listItem.Id
                        },
                        _cancellationTokenSource.Token);
                }
            }
            catch (Exception ex)
            {
                await ShowInlineError(ex);
                Log.Exception(ex);
            }
        }

        protected override void SearchDelayed(BrandSearchArgs args,
            Func<CancellationToken, string, Task> onSearchPerformed, CancellationToken cancellationToken)
        {
            _brandsSearchComponent.SearchDelayed(args, onSearchPerformed, cancellationToken);
        }
        
        /// <summary>
        /// Opens the report screen with no parameters; that screen reads the user id from
        /// preferences itself.
        /// </summary>
        private async Task ReportMissingAsync()
        {
            await NavigationService.Navigate<BrandReportMissingViewModel>();
        }

        /// <summary>
        /// Back closes the whole navigation group through a presentation hint, not only this
        /// screen.
        /// </summary>
        protected override async Task<bool> BackAsync()
        {
            return await NavigationService.ChangePresentation(new CloseNavigationGroupPresentationHint());
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data[BundleKeyEntityId] = EntityId;
            // Enums are stored as their integer text: a value whose integer is 2 is stored as "2"
            // and read back with int.Parse.
            bundle.Data[BundleKeyEntityType] = ((int)EntityType).ToString();
            bundle.Data[BundleKeyBrandType] = ((int)_brandType).ToString();
        }
        
        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKeyEntityId)
            {
                EntityId = serializedParameter;
            }
            else if (bundleKey == BundleKeyEntityType)
            {
                // int.Parse throws if the stored text is not a whole number.
                EntityType = (EntityType)int.Parse(serializedParameter);
                _brandableEntityService = _brandableEntityServiceFactory.Create(EntityType);
            }
            else if (bundleKey == BundleKeyBrandType)
            {
                _brandType = (BrandType)int.Parse(serializedParameter);
            }
        }
        
        /// <summary>
        /// Navigation parameters; SelectBrandTypeViewModel fills them with the chosen brand type
        /// and the entity it received.
        /// </summary>
        public class Parameters
        {
            public BrandType BrandType { get; set; }
            public string EntityId { get; set; }
            public EntityType EntityType { get; set; }
        }
    }
}
