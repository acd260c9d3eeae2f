/*
 * Shows one entity type's favorites and handles picking from them. Prepare stores the parameters,
 * and Initialize hands this view model to the helper, loads favorites through the data loader,
 * stores them with SetFavorites and builds one row per favorite. Rows lead back to their
 * FavoriteModel by id through FindFavorite. A pick ends in FinishAsync, which turns favorites into
 * locations and either raises FavoriteItemSelected or closes with a Result. The FavoriteMessage
 * subscription made in the constructor is passed to the helper and removed when the view finishes.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Favorites.Utils;
using RenvaRex.Core.ViewModels.Locations.Utils;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Favorites
{
    /// <summary>
    /// The user's favorites of one entity type. Without picking, tapping a row opens its details.
    /// A single pick returns the tapped favorite; a multiple pick toggles rows and Done returns the
    /// selected ones. The choice goes to FavoriteItemSelected when someone listens (the favorites
    /// tabs), otherwise it is the navigation result.
    /// </summary>
    public class FavoritesListViewModel : BaseViewModel, IMvxViewModel<FavoritesListViewModel.Parameters, FavoritesListViewModel.Result>, IFavoriteslistViewModel
    {
        private readonly IFavoritesDataLoader _favoritesDataLoader;
        private readonly IFavoritesListItemBuilder _listItemBuilder;
        private readonly IFavoritesListHelper _favoritesListHelper;
        private readonly IDetailsNavigationService _detailsNavigationService;
        /// <summary>
        /// Kept so ViewDestroy can end the subscription when the view finishes.
        /// </summary>
        private readonly MvxSubscriptionToken _favoriteMessageToken;
        /// <summary>
        /// Used until Prepare runs or when it gets null: User favorites, NoPick, no location
        /// needed, not embedded.
        /// </summary>
        private Parameters _parameters = new Parameters(EntityType.User);

        public FavoritesListViewModel(
            ICoreServices coreServices,
            IMessageViewModelComponent messageViewModelComponent,
            IFavoritesDataLoader favoritesDataLoader,
            IFavoritesListItemBuilder listItemBuilder,
            IFavoritesListHelper favoritesListHelper,
            IDetailsNavigationService detailsNavigationService)
            : base(coreServices)
        {
            MessageViewModelComponent = messageViewModelComponent;
            _favoritesDataLoader = favoritesDataLoader;
            _listItemBuilder = listItemBuilder;
            _favoritesListHelper = favoritesListHelper;
            _detailsNavigationService = detailsNavigationService;

            ItemSelectedCommand = new FAMvxAsyncCommand<FAListDataItem>(ItemSelectedAsync);
            // Takes a snapshot of the rows selected at the moment Done is pressed.
            DoneCommand = new FAMvxAsyncCommand(() => FinishAsync(SelectedItems.ToList()));

            ViewName = Strings.Favorites;
            _favoriteMessageToken = Messenger.SubscribeOnMainThread<FavoriteMessage>(_favoritesListHelper.OnFavoriteMessage);
        }

        public event AsyncEventHandler<SelectedFavoriteEventArgs> FavoriteItemSelected;

        /// <summary>
        /// Set by the caller that awaits this screen; ViewDestroy cancels it if it was never
        /// completed.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public FAObservableCollection<IFAItem> Items { get; } = new FAObservableCollection<IFAItem>();

        public IList<FavoriteModel> Favorites { get; private set; }

        public EntityType EntityType => _parameters.EntityType;

        public ListMode ListMode => _parameters.ListMode;

        /// <summary>
        /// True until the loader's list has been stored, or when the loader returned null.
        /// </summary>
        public bool ItemsIsNull => Favorites == null;

        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public IMvxAsyncCommand<FAListDataItem> ItemSelectedCommand { get; }

        /// <summary>
        /// Ends a multiple pick with the rows selected so far.
        /// </summary>
        public IMvxAsyncCommand DoneCommand { get; }

        /// <summary>
        /// Evaluated again on each use, so it always reflects the current rows and their IsSelected
        /// flags.
        /// </summary>
        private IEnumerable<FAListDataItem> SelectedItems => Items.OfType<FAListDataItem>().Where(i => i.IsSelected);

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter ?? _parameters;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            MessageViewModelComponent.Initialize(this);

            await ExecuteProtected(async () =>
            {
                // The helper receives this view model before any row is built with its
                // ShowItemMenu callback.
                _favoritesListHelper.Initialize(this);
                SetFavorites(await _favoritesDataLoader.GetFavoritesForAsync(EntityType));
                await BuildListItems();
            });
        }

        public void SetFavorites(List<FavoriteModel> favorites)
        {
            Favorites = favorites;
        }

        public async Task BuildListItems()
        {
            // A null list counts as empty. Each row gets its position, so the third favorite is
            // built with index 2, along with the pick command and the helper's menu.
            var items = (Favorites ?? new List<FavoriteModel>())
                .Select((favorite, index) => (IFAItem)_listItemBuilder.BuildDataItem(
                    favorite, EntityType, ListMode, ItemSelectedCommand, _favoritesListHelper.ShowItemMenu, index))
                .ToList();

            // Replaces every row at once rather than adding to the existing ones.
            await Items.SwitchToAsync(items, AliveToken);

            // The message is hidden as soon as there is a row. With zero favorites it shows the
            // no-favorites text with the entity type's placeholder image.
            MessageViewModelComponent.ShowMessage = items.Count == 0;
            if (items.Count == 0)
            {
                MessageViewModelComponent.Show(Strings.NoFavorites, string.Empty, EntityType.GetNoEntitiesPlaceholder());
            }
        }

        /// <summary>
        /// A null item gives a null id; no navigation happens unless a favorite has that id.
        /// </summary>
        public Task ShowDetailsAsync(IId item) => ShowDetailsAsync(item?.Id);

        private Task ShowDetailsAsync(string id)
            => ExecuteProtected(async () =>
            {
                var favorite = FindFavorite(id);
                if (favorite != null)
                {
                    // Details open from the favorite's location form, the same form FinishAsync
                    // hands back.
                    await _detailsNavigationService.ShowDetailsAsync(favorite.ToLocation());
                }
            });

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // A caller still waiting for a result gets a cancellation instead of waiting forever.
            if (viewFinishing && CloseCompletionSource?.Task.IsCompleted == false)
            {
                CloseCompletionSource.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
            // Only a finishing view drops the subscription; a view destroyed without finishing
            // still receives favorite messages.
            if (viewFinishing)
            {
                Messenger.Unsubscribe<FavoriteMessage>(_favoriteMessageToken);
            }
        }

        private Task ItemSelectedAsync(FAListDataItem item)
        {
            switch (ListMode)
            {
                case ListMode.SinglePick:
                    // A single pick ends at once; a tap on a favorite that cannot be picked is
                    // ignored.
                    return CanBePicked(item) ? FinishAsync(new List<FAListDataItem> { item }) : Task.CompletedTask;
                case ListMode.MultiPick:
                    // Deselecting is always allowed, but selecting needs CanBePicked. For example,
                    // when a location is needed, a favorite without one stays unselected.
                    if (item.IsSelected || CanBePicked(item))
                    {
                        item.IsSelected = !item.IsSelected;
                    }
                    return Task.CompletedTask;
                default:
                    // NoPick and any other mode open the details instead of picking.
                    return ShowDetailsAsync(item.Id);
            }
        }

        /// <summary>
        /// When the caller needs a location, favorites without one cannot be picked.
        /// </summary>
        private bool CanBePicked(FAListDataItem item)
            => !_parameters.NeedsLocationOnSelecting || FindFavorite(item.Id)?.Location != null;

        private async Task FinishAsync(IReadOnlyList<FAListDataItem> items)
        {
            // Rows whose favorite is no longer found are dropped from the entities but kept in
            // Items. For example, three selected rows with one missing id give three items and two
            // entities.
            var favorites = items
                .Select(i => FindFavorite(i.Id))
                .Where(f => f != null)
                .Select(f => (IReadonlyEntity)f.ToLocation())
                .ToList();

            // With a listener the event receives the choice and the screen stays open; only
            // without one does it close.
            if (FavoriteItemSelected != null)
            {
                await FavoriteItemSelected(this, new SelectedFavoriteEventArgs(items, favorites));
                return;
            }

            await NavigationService.Close(this, new Result { Items = items, FavoriteEntities = favorites });
        }

        /// <summary>
        /// The first favorite with that id, or null when none matches or nothing has loaded yet.
        /// </summary>
        private FavoriteModel FindFavorite(string id) => Favorites?.FirstOrDefault(f => f.Id == id);

        #region Parameters, Result and event arguments

        public class Parameters
        {
            /// <summary>
            /// isEmbedded marks a list shown as a tab of the favorites screen rather than on its
            /// own. Getter-only properties are filled from the constructor arguments of the same
            /// names when restored from JSON.
            /// </summary>
            public Parameters(EntityType entityType, ListMode listMode = ListMode.NoPick, bool needsLocationOnSelecting = false, bool isEmbedded = false)
            {
                EntityType = entityType;
                ListMode = listMode;
                NeedsLocationOnSelecting = needsLocationOnSelecting;
                IsEmbedded = isEmbedded;
            }

            public EntityType EntityType { get; }

            public ListMode ListMode { get; }

            public bool NeedsLocationOnSelecting { get; }

            public bool IsEmbedded { get; }
        }

        /// <summary>
        /// The navigation result returned when no FavoriteItemSelected listener is attached; Items
        /// and FavoriteEntities can differ in count.
        /// </summary>
        public class Result
        {
            public IEnumerable<FAListDataItem> Items { get; set; }

            public IEnumerable<IReadonlyEntity> FavoriteEntities { get; set; }
        }

        public class SelectedFavoriteEventArgs : EventArgs
        {
            public SelectedFavoriteEventArgs(IEnumerable<FAListDataItem> items, IEnumerable<IReadonlyEntity> favoriteEntities)
            {
                Items = items;
                FavoriteEntities = favoriteEntities;
            }

            public IEnumerable<FAListDataItem> Items { get; }

            public IEnumerable<IReadonlyEntity> FavoriteEntities { get; }
        }

        #endregion
    }
}
