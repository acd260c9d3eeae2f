/*
 * Shows the user's favorite gear as a list of gear rows and keeps that list current. Prepare sets
 * the list mode. Initialize hands this view model to the favorites helper, loads the gear
 * favorites into Favorites, and builds one row per favorite. Favorite messages are delivered on
 * the main thread to the helper, which calls SetFavorites and BuildListItems again. The messenger
 * subscription starts in the constructor and ends when the view finishes.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Favorites.Utils;
using RenvaRex.Core.ViewModels.Locations.Utils;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Favorites
{
    /// <summary>
    /// The user's favorite gear, as gear rows: tapping a row opens its menu, or its details when
    /// picking. Favorites added or removed elsewhere update the list through the favorites helper.
    /// </summary>
    public class FavoritesTackleGearListViewModel : BaseViewModel, IMvxViewModel<FavoritesListViewModel.Parameters>, IFavoriteslistViewModel
    {
        private readonly IFavoritesDataLoader _favoritesDataLoader;
        private readonly IFavoritesListItemBuilder _listItemBuilder;
        private readonly IFavoritesListHelper _favoritesListHelper;
        private readonly ITackleGearHelper _tackleGearHelper;
        private readonly IDetailsNavigationService _detailsNavigationService;
        /// <summary>
        /// Needed to unsubscribe in ViewDestroy. Until Initialize calls the helper's Initialize,
        /// the helper has no view model, so its OnFavoriteMessage ignores any message that arrives
        /// before then.
        /// </summary>
        private readonly MvxSubscriptionToken _favoriteMessageToken;
        /// <summary>
        /// Starts as NoPick and may be overwritten by Prepare; it is passed to every row built.
        /// </summary>
        private ListMode _listMode = ListMode.NoPick;

        public FAObservableCollection<ITackleGearItemViewModel> Items { get; } = new FAObservableCollection<ITackleGearItemViewModel>();

        public IList<FavoriteModel> Favorites { get; private set; }
        public EntityType EntityType => EntityType.TackleGear;
        /// <summary>
        /// Stays true until SetFavorites receives a list. While it is true, the helper's
        /// SetFavorite returns without changing anything.
        /// </summary>
        public bool ItemsIsNull => Favorites == null;
        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public IMvxAsyncCommand<ITackleGearItemViewModel> ShowDetailCommand { get; }
        public IMvxAsyncCommand<ITackleGearItemViewModel> AddRemoveToMyTackleBoxCommand { get; }

        public FavoritesTackleGearListViewModel(
            ICoreServices coreServices,
            IMessageViewModelComponent messageViewModelComponent,
            IFavoritesDataLoader favoritesDataLoader,
            IFavoritesListItemBuilder listItemBuilder,
            IFavoritesListHelper favoritesListHelper,
            ITackleGearHelper tackleGearHelper,
            IDetailsNavigationService detailsNavigationService)
            : base(coreServices)
        {
            MessageViewModelComponent = messageViewModelComponent;
            _favoritesDataLoader = favoritesDataLoader;
            _listItemBuilder = listItemBuilder;
            _favoritesListHelper = favoritesListHelper;
            _tackleGearHelper = tackleGearHelper;
            _detailsNavigationService = detailsNavigationService;

            // The row is passed on as IId; a row that is not one arrives as null, and
            // ShowDetailsAsync then does nothing.
            ShowDetailCommand = new FAMvxAsyncCommand<ITackleGearItemViewModel>(item => ShowDetailsAsync(item as IId));
            AddRemoveToMyTackleBoxCommand = new FAMvxAsyncCommand<ITackleGearItemViewModel>(AddRemoveToMyTackleBoxAsync);

            ViewName = Strings.Gear;
            _favoriteMessageToken = Messenger.SubscribeOnMainThread<FavoriteMessage>(_favoritesListHelper.OnFavoriteMessage);
        }

        public void Prepare(FavoritesListViewModel.Parameters parameter)
        {
            // A missing parameter or list mode falls back to NoPick.
            _listMode = parameter?.ListMode ?? ListMode.NoPick;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            await ExecuteProtected(async () =>
            {
                // Must run before the rows are built, because each row gets the helper's
                // ShowItemMenu, which finds its favorite through this view model's Favorites.
                _favoritesListHelper.Initialize(this);
                SetFavorites(await _favoritesDataLoader.GetFavoritesForAsync(EntityType.TackleGear));
                await BuildListItems();
            });
        }

        public void SetFavorites(List<FavoriteModel> favorites)
        {
            Favorites = favorites;
        }

        public async Task BuildListItems()
        {
            // A null list is treated as empty, so the no-favorites message is shown instead of
            // failing.
            var favorites = Favorites ?? new List<FavoriteModel>();
            // Rows follow the order of Favorites, and each gets its position there as its index.
            // With three favorites, the rows get indexes 0, 1 and 2.
            var items = favorites
                .Select((favorite, index) => (ITackleGearItemViewModel)_listItemBuilder.BuildGearDataItem(
                    favorite,
                    _listMode,
                    false,
                    AddRemoveToMyTackleBoxCommand,
                    ShowDetailCommand,
                    _favoritesListHelper.ShowItemMenu,
                    index))
                .ToList();

            // The new rows go to the bound collection together with AliveToken.
            await Items.SwitchToAsync(items, AliveToken);

            // Set on every build, not only the empty one. Adding a favorite to an empty list
            // therefore hides the placeholder again.
            MessageViewModelComponent.ShowMessage = items.Count == 0;
            if (items.Count == 0)
            {
                MessageViewModelComponent.Show(Strings.NoFavorites, string.Empty, EntityType.TackleGear.GetNoEntitiesPlaceholder());
            }
        }

        public Task ShowDetailsAsync(IId item)
            => ExecuteProtected(async () =>
            {
                // Only gear summary rows that carry a summary open details; any other row is
                // ignored.
                if (item is GearSummaryItemViewModel gearItem && gearItem.GearSummary != null)
                {
                    await _detailsNavigationService.ShowDetailsAsync(gearItem.GearSummary);
                }
            });

        private Task AddRemoveToMyTackleBoxAsync(ITackleGearItemViewModel item)
            => ExecuteProtected(async () =>
            {
                if (item is GearSummaryItemViewModel gearItem)
                {
                    await _tackleGearHelper.AddRemoveToMyTackleBoxAsync(gearItem, null, AliveToken);
                }
            });

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // The subscription is kept when the view is destroyed but not finishing, so the list
            // keeps following favorite changes.
            if (viewFinishing)
            {
                Messenger.Unsubscribe<FavoriteMessage>(_favoriteMessageToken);
            }
        }
    }
}
