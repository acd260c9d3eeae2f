/*
 * Shows the user's favorites as a set of tabbed pages, one per entity type, and closes with the
 * chosen items as its navigation result. Prepare(Parameters) must run before Initialize, because
 * every page is built from the stored list mode and location flag. Most tabs are FavoritePage
 * instances: when a page creates its list view model, the page attaches this class's selection
 * handler. A selection closes this view model with a Result. The parameter is saved to the bundle
 * under one key and goes back through Prepare on restore, and final destruction detaches the
 * handlers and cancels a pending close task.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Favorites.Utils;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Favorites;

public class FavoritesViewModel : BasePagedViewModel, IMvxViewModel<FavoritesViewModel.Parameters, FavoritesViewModel.Result>
{
    private readonly IFavoritesDataLoader _favoritesDataLoader;
    private Parameters _parameter;
    private ListMode _listMode;
    private const string BundleKey = "FavoritesViewModelBundleKey";

    public TaskCompletionSource<object> CloseCompletionSource { get; set; }
    protected override IList<string> BundleKeys { get; set; } = new List<string>() { BundleKey };

    public FavoritesViewModel(ICoreServices coreServices, IMessageViewModelComponent messageViewModelComponent, IFavoritesDataLoader favoritesDataLoader, IMvxHelper mvxHelper)
        : base(coreServices, messageViewModelComponent, mvxHelper)
    {
        ViewName = Strings.Favorites;
        _favoritesDataLoader = favoritesDataLoader;
    }

    public override void Prepare()
    {
        base.Prepare();
        // The loader's cache is cleared and it is handed AliveToken, so loads it starts are tied
        // to this view model's lifetime.
        _favoritesDataLoader.ClearCache();
        _favoritesDataLoader.CancellationToken = AliveToken;
    }

    public void Prepare(Parameters parameter)
    {
        _parameter = parameter;
        _listMode = _parameter.ListMode;
    }

    public override async Task Initialize()
    {
        await base.Initialize();
        // There are fifteen pages, each tagged with its entity type name. The Gear page uses its
        // own list view model type and gets no selection callback here, so the
        // OfType<FavoritePage> loop in ViewDestroy also passes over it.
        Pages = new MvxObservableCollection<Page>
        {
            CreatePage(Strings.Waters, EntityType.BodyOfWater),
            CreatePage(Strings.Buoys, EntityType.Buoy),
            CreatePage(Strings.Gauges, EntityType.Gauge),
            CreatePage(Strings.Catches, EntityType.Catch),
            CreatePage(Strings.FishingSpots, EntityType.Location),
            CreatePage(Strings.FishingReports, EntityType.Report),
            CreatePage(Strings.Posts, EntityType.PhotoPost),
            CreatePage(Strings.Anglers, EntityType.User),
            CreatePage(Strings.Pages, EntityType.Page),
            CreatePage(Strings.Groups, EntityType.Group),
            CreatePage(Strings.Species, EntityType.FishSpecies),
            CreatePage(Strings.Places, EntityType.Place),
            new Page<FavoritesTackleGearListViewModel, FavoritesListViewModel.Parameters>
                (Strings.Gear, EntityType.TackleGear.ToString(), AliveToken, new(EntityType.TackleGear, _listMode, _parameter.NeedsLocationOnSelecting, true)),
            CreatePage(Strings.AccessPoints, EntityType.AccessPoint),
            CreatePage(Strings.UnderwaterStructures, EntityType.UnderwaterStructure)
        };
    }

    private async Task FavoriteItemSelected(object sender, FavoritesListViewModel.SelectedFavoriteEventArgs e)
    {
        // Cast is lazy, so an element that is not an IFAItem throws InvalidCastException only when
        // the receiver enumerates Items.
        await NavigationService.Close(this, new Result
        {
            Items = e.Items.Cast<IFAItem>(),
            FavoriteModels = e.FavoriteEntities,
        });
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        // This runs only when the view is finishing and the task has not already completed or
        // faulted. With a null source both comparisons yield null, which is not true, so the
        // branch is entered and TrySetCanceled is skipped by the null-conditional call.
        if (viewFinishing && CloseCompletionSource?.Task.IsCompleted != true && CloseCompletionSource?.Task.IsFaulted != true)
        {
            CloseCompletionSource?.TrySetCanceled();
        }
        base.ViewDestroy(viewFinishing);

        if (viewFinishing)
        {
            if (Pages != null)
            {
                // This removes the handler that CreatePage's callback subscribed. It only touches
                // pages that report a created view model.
                foreach (var page in Pages.OfType<FavoritePage>())
                {
                    if (page?.IsViewModelCreated == true)
                    {
                        if (page?.ViewModel != null)
                        {
                            page.ViewModel.FavoriteItemSelected -= FavoriteItemSelected;
                        }
                    }
                }
            }
        }
    }

    protected override void SaveStateToBundle(IMvxBundle bundle)
    {
        base.SaveStateToBundle(bundle);
        // Only the parameter object is stored, because _listMode is always taken from it in
        // Prepare.
        bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameter);
    }

    protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
    {
        if (bundleKey == BundleKey)
        {
            // Passing the result through Prepare restores both _parameter and _listMode together.
            var deserialized = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
            Prepare(deserialized);
        }
    }

    private FavoritePage CreatePage(string title, EntityType type)
    {
        // The lambda runs each time the page creates its view model, subscribing
        // FavoriteItemSelected so a pick on any of these tabs closes this screen.
        return new FavoritePage(title, type.ToString(), AliveToken, new FavoritesListViewModel.Parameters(type, _listMode, _parameter.NeedsLocationOnSelecting, true), vm => { vm.FavoriteItemSelected += FavoriteItemSelected; });
    }

    #region Parameters && Result

    public class Parameters
    {
        public Parameters(ListMode listMode, bool needsLocationOnSelecting)
        {
            ListMode = listMode;
            NeedsLocationOnSelecting = needsLocationOnSelecting;
        }

        public ListMode ListMode { get; set; }
        public bool NeedsLocationOnSelecting { get; }
    }

    public class Result
    {
        public IEnumerable<IReadonlyEntity> FavoriteModels { get; set; }
        public IEnumerable<IFAItem> Items { get; set; }
    }

    public class FavoritePage : Page<FavoritesListViewModel, FavoritesListViewModel.Parameters>
    {
        private readonly Action<FavoritesListViewModel> _onCreatingViewModel;

        /// <summary>
        /// This overload reuses the title as the page tag.
        /// </summary>
        public FavoritePage(string title, CancellationToken token, FavoritesListViewModel.Parameters parameters, Action<FavoritesListViewModel> onCreatingViewModel) : this(title, 
            title, token, parameters, onCreatingViewModel)
        {
        }

        public FavoritePage(string title, string tag, CancellationToken token, FavoritesListViewModel.Parameters parameters, Action<FavoritesListViewModel> onCreatingViewModel)
            : base(title, tag, token, parameters)
        {
            _onCreatingViewModel = onCreatingViewModel;
        }

        protected override IMvxViewModel CreateViewModel()
        {
            var viewModel = base.CreateViewModel();
            // The callback runs after the base creates the view model and before it is returned.
            // The cast throws if the base produces anything other than a FavoritesListViewModel.
            _onCreatingViewModel?.Invoke((FavoritesListViewModel)viewModel);
            return viewModel;
        }
    }

    #endregion
}
