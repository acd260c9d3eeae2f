/*
 * Shows the user's favorite locations as four tabs, one per site type, and returns the chosen one
 * to whoever navigated here. The outer view model builds a Page for each SiteTypes value, each
 * hosting a LocationsFavoritesListViewModel prepared with that type, and subscribes to each list's
 * ItemSelected event. A selection closes the outer view model with a Result that holds both the
 * list item and its Location. Each list loads the favorites near the device's current coordinates
 * and renders them as data items. It also stays in sync with the favorite added and removed
 * messages from the messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Locations.Utils;
using RenvaRex.Core.ViewModels.Maps.Utils;
using RenvaRex.Core.ViewModels.Searches.Utils;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Strings = RenvaRex.Core.Resources.Strings;

namespace RenvaRex.Core.ViewModels.Locations
{
    public class LocationsFavoritesViewModel : BasePagedViewModel, IMvxViewModelResult<LocationsFavoritesViewModel.Result>
    {
        /// <summary>
        /// Close result: the tapped list item together with the Location matched to it by id.
        /// </summary>
        public class Result
        {
            public Models.Locations.Location Location { get; set; }
            public RenvaRex.Core.ViewModels.FAList.IFAItem Item { get; set; }
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public LocationsFavoritesViewModel(ICoreServices coreServices, IMessageViewModelComponent messageViewModelComponent, IMvxHelper mvxHelper) : base(coreServices, messageViewModelComponent, mvxHelper)
        {
            ViewName = Strings.Favorites; 
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            var buoyParameters = new LocationsFavoritesListViewModel.Parameters { Type = SiteTypes.Buoy };
            var gaugeParameters = new LocationsFavoritesListViewModel.Parameters { Type = SiteTypes.Gauge };
            var bodyParameters = new LocationsFavoritesListViewModel.Parameters { Type = SiteTypes.BodyOfWater };
            var placeParameters = new LocationsFavoritesListViewModel.Parameters { Type = SiteTypes.Place };
            var buoyVM = new Page<LocationsFavoritesListViewModel, LocationsFavoritesListViewModel.Parameters>(Strings.Buoys, SiteTypes.Buoy.ToString(),
                AliveToken, buoyParameters);
            var gaugeVM = new Page<LocationsFavoritesListViewModel, LocationsFavoritesListViewModel.Parameters>(Strings.Gauges, SiteTypes.Gauge.ToString(),
                AliveToken, gaugeParameters);
            var bodyVM = new Page<LocationsFavoritesListViewModel, LocationsFavoritesListViewModel.Parameters>(Strings.BodiesOfWater, SiteTypes.BodyOfWater.ToString(),
                AliveToken, bodyParameters);
            var placeVM = new Page<LocationsFavoritesListViewModel, LocationsFavoritesListViewModel.Parameters>(Strings.Places, SiteTypes.Place.ToString(),
                AliveToken, placeParameters);

            // One shared handler serves all four tabs, so a selection in any tab ends this screen
            // the same way.
            buoyVM.ViewModel.ItemSelected += ItemSelected;
            gaugeVM.ViewModel.ItemSelected += ItemSelected;
            bodyVM.ViewModel.ItemSelected += ItemSelected;
            placeVM.ViewModel.ItemSelected += ItemSelected;

            // Tab order here is body of water, buoy, gauge, place, which differs from the order in
            // which the pages are created above.
            Pages = new MvxObservableCollection<RenvaRex.Core.Utilities.Tabs.Page>
            {
                bodyVM,
                buoyVM,
                gaugeVM,
                placeVM,
            };
        }

        async Task ItemSelected(object sender, LocationsFavoritesListViewModel.LocationSelectedEventArgs e)
        {
         
            // Closing with a Result hands the selection back to the navigating view model through
            // the IMvxViewModelResult contract.
            await NavigationService.Close(this, new Result {Item = e.Item, Location = e.Location});
          
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The source is cancelled only when the view is finishing and the source is still
            // pending, so anything awaiting its Task sees cancellation; a source that is already
            // completed or faulted is left alone.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled();
            base.ViewDestroy(viewFinishing);
        }
    }

    /// <summary>
    /// A single tab's list. Its type comes from Prepare, which MvvmCross calls before Initialize,
    /// so _type is set by the time favorites are requested.
    /// </summary>
    public class LocationsFavoritesListViewModel : BaseViewModel, IFAListViewModel, IAliveViewModel, IMvxViewModel<LocationsFavoritesListViewModel.Parameters>
    {
        private readonly IMapIconsHelper _iconsHelper;
        private readonly ILocationService _locationService;
        private readonly ILocationsService _locationsService;
        private readonly IListItemBuilder _listItemBuilder;
        private readonly Converters.UnitConversion.IDistanceConverter _distanceConverter;
        /// <summary>
        /// Kept in a field so the messenger subscription stays alive as long as this view model.
        /// </summary>
        private readonly MvxSubscriptionToken _favoriteMessageToken;
        private SiteTypes _type;
        /// <summary>
        /// Null until Initialize finishes loading; OnFavoriteMessage and the id lookups in the
        /// selection handlers depend on it.
        /// </summary>
        IReadOnlyList<Models.Locations.Location> _favorites;

        public class Parameters
        {
            public SiteTypes Type { get; set; }
        }

        public IMvxAsyncCommand<IFAItem> ItemSelectedCommand { get; private set; }

       public IMessageViewModelComponent MessageViewModelComponent { get; set; }
        public event AsyncEventHandler<LocationSelectedEventArgs> ItemSelected;

        public LocationsFavoritesListViewModel(ICoreServices coreServices, IMessageViewModelComponent messageViewModelComponent, IListItemBuilder listItemBuilder, Converters.UnitConversion.IUnitConversionFactory unitConversionFactory, IMapIconsHelper iconsHelper,
            ILocationService locationService, ILocationsService locationsService) : base(coreServices)
        {
            MessageViewModelComponent = messageViewModelComponent;
            _iconsHelper = iconsHelper;
            _locationService = locationService;
            _locationsService = locationsService;
            _listItemBuilder = listItemBuilder;
            _distanceConverter = unitConversionFactory.CreateDistanceConverter();

            _favoriteMessageToken =  Messenger.SubscribeOnMainThread<Core.ViewModels.Locations.Utils.FavoriteMessage>(OnFavoriteMessage);

            ItemSelectedCommand = new FAMvxAsyncCommand<RenvaRex.Core.ViewModels.FAList.IFAItem>(ItemSelectedAsync);
            ShowDetailsCommand = new FAMvxAsyncCommand<Core.ViewModels.FAList.FAListDataItem>(ShowDetailsAsync);
        }

        public void Prepare(Parameters parameter) => _type = parameter.Type;

        public override async Task Initialize()
        {
            MessageViewModelComponent.Initialize(this);
            await base.Initialize();

            try
            {
                // A single placeholder item is shown while the location and the favorites load.
                await Items.SwitchToAsync(new List<IFAItem> { new RenvaRex.Core.ViewModels.FAList.FAListPlaceholderItem() }, AliveToken);

                // If the location result carries no coordinates, null latitude and longitude are
                // passed to the favorites request.
                Models.Coordinate location = (await _locationService.GetLocationAsync(LocationRequest.Any, AliveToken)).Coordinates;
                var results = await _locationsService.GetFavoriteLocations(location?.Latitude, location?.Longitude, _type, AliveToken);
                _favorites = results;
                await BuildListItems();
            }
            catch (Exception ex)
            {
                // Any failure in locating or loading is shown as a message through the component
                // instead of being rethrown.
                MessageViewModelComponent.Show(ex);
            }
        }

        async Task BuildListItems()
        {
            // An empty list shows a no-favorites message that names the plural type, for example
            // "bodies of water", and leaves Items as they are.
            if (_favorites.Count == 0)
            {
                MessageViewModelComponent.Show(Strings.NoFavorites, string.Format(Strings.YouHaveNotAddedAnyFavoriteXYet, GetPluralText(_type)));
                return;
            }

            // Each favorite becomes a data item with its listing icon, a distance formatted in the
            // user's unit and the details command. Select is lazy, so the items are built only
            // when the sequence is enumerated.
            IEnumerable<Core.ViewModels.FAList.FAListDataItem> items = _favorites.Select(entity =>
                _listItemBuilder.BuildDataItem(entity, _iconsHelper.GetListingImageName, ConvertDistance, ShowDetailsCommand));

            // Hides any earlier message, such as the no-favorites notice, before the data items
            // replace the list.
            MessageViewModelComponent.ShowMessage = false;
            await Items.SwitchToAsync(items, AliveToken);
        }

        /// <summary>
        /// BodyOfWater gets a fixed phrase. Other types lower-case the display name of _type and
        /// append "s", so a display name of Gauge becomes "gauges".
        /// </summary>
        string GetPluralText(SiteTypes type) => type == SiteTypes.BodyOfWater ? "bodies of water" : Utilities.EnumHelpers.GetEnumDisplay(_type).ToLower() + "s";

        void OnFavoriteMessage(FavoriteMessage message)
        {
            // The cast compares this list's SiteTypes with the favorite's EntityType by numeric
            // value. Messages for other types, and messages that arrive before the first load, are
            // ignored.
            if (message.Favorite?.Type != (EntityType)_type || _favorites == null || Items == null)
                return;

            if (message.Action == FavoriteMessageAction.Added)
                _favorites = _favorites.Union(new[] { message.Favorite.ToLocation() }).Distinct().ToList();
            else if (message.Action == FavoriteMessageAction.Removed)
                _favorites = _favorites.Where(c => c.Id != message.Favorite.Id).ToList();
            else
                return;

            // Rebuilding switches to the no-favorites message when the last favorite has been
            // removed.
            BuildListItems();
        }

        string ConvertDistance(double value)
        {
            return _distanceConverter.GetString(Preferences.UserPreferences.DistanceUnit.Id, value);
        }

        async Task ItemSelectedAsync(IFAItem item)
        {
            // Placeholder items and other non-data items are ignored.
            if (!(item is RenvaRex.Core.ViewModels.FAList.FAListDataItem dataItem))
                return;

            // The list item is matched back to its Location by Id; if there is no match, no event
            // is raised.
            Models.Locations.Location location = _favorites?.FirstOrDefault(c => c.Id == dataItem.Id);
            if (location == null)
                return;

            // With no subscriber the tap does nothing; in the tabbed screen the subscriber closes
            // it.
            if (ItemSelected != null)
                await ItemSelected(this, new LocationSelectedEventArgs(dataItem, location));
        }

        public MvxAsyncCommand<Core.ViewModels.FAList.FAListDataItem> ShowDetailsCommand { get; }

        async Task ShowDetailsAsync(Core.ViewModels.FAList.FAListDataItem dataItem)
        {
            Models.Locations.Location location = _favorites?.FirstOrDefault(c => c.Id == dataItem.Id);
            if (location == null)
                return;

            try
            {
                // Bodies of water open the paged detail screen built from the location; every
                // other type opens LocationDetailViewModel with the location itself.
                if (location.Type == EntityType.BodyOfWater)
                {
                    var parameter = new Core.ViewModels.BodyofWater.PagedBodyOfWaterDetailViewModel.Parameters(location);
                    await NavigationService.Navigate<Core.ViewModels.BodyofWater.PagedBodyOfWaterDetailViewModel, Core.ViewModels.BodyofWater.PagedBodyOfWaterDetailViewModel.Parameters>(parameter);
                }
                else
                {
                    await NavigationService.Navigate<LocationDetailViewModel, Models.Locations.Location>(location);

                }
            }

            catch (Exception ex)
            {
                // Navigation failures are only logged; the user sees no message.
                Log.Exception(ex);
            }
        }

        public class LocationSelectedEventArgs : EventArgs
        {
            public Models.Locations.Location Location { get; }
            public FAListDataItem Item { get; }

            public LocationSelectedEventArgs(FAListDataItem item, Models.Locations.Location location)
            {
                Item = item;
                Location = location;
            }
        }

        /// <summary>
        /// Search exposes the same collection as Items, not a filtered copy.
        /// </summary>
        public FAObservableCollection<IFAItem> SearchItems => Items;

        public FAObservableCollection<RenvaRex.Core.ViewModels.FAList.IFAItem> Items { get; } = new FAObservableCollection<FAList.IFAItem>();

        /// <summary>
        /// A plain settable flag; nothing in this class sets it.
        /// </summary>
        public bool ReachedDataEnd { get; set; }
    }
}
