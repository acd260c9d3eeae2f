/*
 * Backs a tackle gear product detail screen. Prepare receives a Parameters object with the product
 * and a read-only flag. It sets the product, which also feeds the reviews component and the screen
 * title, builds the store list with buy commands, and ties cleanup of the three child components
 * to AliveToken. Initialize then starts loading reviews and caught species in the background, and
 * awaits the features component for non-custom products. On save the parameters are written to the
 * bundle as JSON, and on restore Prepare is run again from them.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Services.TackleGear;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Lists;
using RenvaRex.Core.Utilities.Threading;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Components.CommunityFeedback;
using RenvaRex.Core.ViewModels.Reviews.Components;
using RenvaRex.Core.ViewModels.TackleGear.Components;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    public class TackleGearOverviewViewModel :
        BaseViewModel,
        IMvxViewModel<TackleGearOverviewViewModel.Parameters>
    {
        #region Constants

        /// <summary>
        /// This is the only entry in BundleKeys, and OnSerializedDataRestored acts only when it is
        /// handed this key.
        /// </summary>
        private const string BundleKey = nameof(TackleGearOverviewViewModel) + "BundleKey";

        #endregion

        #region Dependencies

        private readonly ITackleGearService _tackleGearService;
        private readonly ITaskRunner _taskRunner;
        private readonly IBrowserNavigationService _browserNavigationService;
        private readonly ISellerActionService _sellerActionService;

        #endregion

        #region Fields

        private TackleGearProduct? _product;
        private bool _isModelFullyLoaded;
        private IEnumerable<SimpleEntityViewModel>? _whereToBuyList;

        /// <summary>
        /// Stays null until Prepare or a bundle restore sets it, so Initialize and
        /// SaveStateToBundle rely on one of those running first.
        /// </summary>
        private Parameters _parameters = default!;
        /// <summary>
        /// Holds the AliveToken registration made in Prepare, whose callback tears down the child
        /// components.
        /// </summary>
        private CancellationTokenRegistration _aliveTokenRegistration;

        #endregion

        #region Properties

        public bool IsReadOnly { get; private set; }

        public bool IsCustomItem => Product?.IsCustom ?? false;

        public TackleGearProduct? Product
        {
            get => _product;
            set
            {
                SetProperty(ref _product, value);
                // IsCustomItem is derived from Product, so it is announced together with each new
                // product.
                RaisePropertyChanged(nameof(IsCustomItem));

                // The reviews component gets a copy rather than the shared instance; a null
                // product clears its entity.
                ReviewsListViewModelComponent.Entity = Product?.Copy();
                // The title falls back to Strings.CustomGear when the product, its group or the
                // group description is null.
                ViewName = (AttributedText)(Product?.ProductGroup?.Description ?? Strings.CustomGear);
            }
        }

        public IEnumerable<SimpleEntityViewModel>? WhereToBuyList
        {
            get => _whereToBuyList;
            set
            {
                SetProperty(ref _whereToBuyList, value);
                // HasWhereToBuy is derived from this list, so bindings to it are refreshed on
                // every assignment.
                RaisePropertyChanged(nameof(HasWhereToBuy));
            }
        }

        public bool HasWhereToBuy => WhereToBuyList?.Any() ?? false;

        /// <summary>
        /// Always false, whatever product is shown.
        /// </summary>
        public bool HasSpeciesCaughtWithThisGear => false;

        public IReviewsListViewModelComponent ReviewsListViewModelComponent { get; private set; }

        public IShortFishSpeciesListViewModelComponent ShortFishSpeciesListViewModelComponent { get; private set; }

        public IEntityFeaturesViewModelComponent EntityFeaturesViewModelComponent { get; private set; }

        protected override IList<string>? BundleKeys { get; set; } = new List<string> { BundleKey };

        #endregion

        #region Constructors

        public TackleGearOverviewViewModel(
            ICoreServices coreServices,
            ITackleGearService tackleGearService,
            IReviewsListViewModelComponent reviewsListViewModelComponent,
            IShortFishSpeciesListViewModelComponent shortFishSpeciesListViewModelComponent,
            ITaskRunner taskRunner,
            IBrowserNavigationService browserNavigationService,
            ISellerActionService sellerActionService,
            IEntityFeaturesViewModelComponent entityFeaturesViewModelComponent)
            : base(coreServices)
        {
            _tackleGearService = tackleGearService;
            _taskRunner = taskRunner;
            _browserNavigationService = browserNavigationService;
            _sellerActionService = sellerActionService;
            ReviewsListViewModelComponent = reviewsListViewModelComponent;
            ShortFishSpeciesListViewModelComponent = shortFishSpeciesListViewModelComponent;
            EntityFeaturesViewModelComponent = entityFeaturesViewModelComponent;
        }

        #endregion

        #region Methods Public

        public void Prepare(Parameters parameters)
        {
            _parameters = parameters;
            Product = parameters.Product;
            IsReadOnly = parameters.IsReadOnly;
            // Select is deferred, so every enumeration, including the Any() in HasWhereToBuy, runs
            // this lambda again and produces fresh view models and commands.
            WhereToBuyList = Product?.Stores?.Select(w =>
            {
                var vm = new SimpleEntityViewModel
                {
                    Id = w.Id,
                    Title = w.Name,
                    Subtitle = w.Price > 0 ? $"${w.Price:F2}" : "-",
                    Photo = w.Photo ?? new Media { MediaUri = "avatar_fish_empty" },
                    Action = new SimpleEntityViewModelAction
                    {
                        ActionNotExecutedText = Strings.BuyNow
                    }
                };
                // The command is set after construction because its lambda captures the finished
                // vm itself.
                vm.Action!.ActionCommand = new FAMvxAsyncCommand(() => NavigateToWhereToBuy(vm));
                return vm;
            });

            // When AliveToken is cancelled, ViewDestroy is called on each of the three components.
            _aliveTokenRegistration = AliveToken.Register(() =>
            {
                ReviewsListViewModelComponent?.ViewDestroy();
                ShortFishSpeciesListViewModelComponent?.ViewDestroy();
                EntityFeaturesViewModelComponent?.ViewDestroy();
            });
        }

        public override async Task Initialize()
        {
            // Reviews and species loading run on the task runner without being awaited, so
            // Initialize does not wait for them and their exceptions are only logged.
            if (Product != null)
            {
                InitializeReviews();
                InitializeFishSpeciesCaught();
            }

            // Features load only for non-custom products; this call is awaited, so its failures
            // leave Initialize.
            if (_parameters.Product != null && !IsCustomItem)
            {
                await EntityFeaturesViewModelComponent.Initialize(_parameters.Product!.Id,
                                                                  EntityType.TackleGearProduct,
                                                                  null,
                                                                  10,
                                                                  10,
                                                                  AliveToken);
            }
        }

        #endregion

        #region Methods Private

        private void InitializeFishSpeciesCaught()
        {
            _taskRunner.Run(async () =>
            {
                try
                {
                    // Product! relies on the null check made in Initialize before this method is
                    // called.
                    await ShortFishSpeciesListViewModelComponent.Initialize(Product!.Id);
                }
                catch (Exception exception)
                {
                    Log.Exception(exception);
                }
            }).FireAndForget();
        }

        private void InitializeReviews()
        {
            _taskRunner.Run(async () =>
            {
                try
                {
                    // A separate copy is passed here, apart from the one the Product setter
                    // already assigned.
                    await ReviewsListViewModelComponent.Initialize(Product!.Copy(), ReviewsListMode.ShortList);
                }
                catch (Exception exception)
                {
                    Log.Exception(exception);
                }
            }).FireAndForget();
        }

        private Task NavigateToWhereToBuy(SimpleEntityViewModel item)
        {
            return ExecuteProtected(async () =>
            {
                // SingleOrDefault throws if more than one store shares the item's Id, and gives
                // null if none matches.
                var seller = Product?.Stores?.SingleOrDefault(w => w.Id == item.Id);

                // The tracking context carries the product's response id and id, and names the
                // screen as "gear_detail".
                var trackingContext = TrackingContext.From(null)
                    .WithEntity(Product?.ResponseId, EntityType.TackleGear, Product?.Id)
                    .WithProductId(Product?.Id)
                    .WithScreen("gear_detail");

                await _sellerActionService.BuyNowAsync(seller!, trackingContext);
            });
        }

        #endregion

        #region Families -> DataPersistence

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // All of the parameters, product included, are stored as JSON under BundleKey.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                // Deserializing and calling Prepare rebuilds the product, the store list and the
                // AliveToken registration, as on first navigation.
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter)!;
                Prepare(_parameters);
            }
        }

        #endregion

        /// <summary>
        /// The same object serves as the navigation payload for Prepare and as the state persisted
        /// in the bundle.
        /// </summary>
        public class Parameters
        {
            public TackleGearProduct? Product { get; set; }

            public bool IsReadOnly { get; set; }
        }
    }
}
