/*
 * Drives the app's map, map mode, catch stats, waypoint, records, location, fish species and water
 * screens end to end inside a RunningApp. Its fake API answers from a JSON seed keyed by request
 * path. The tests sign in, reach a screen through the home pages, the More menu, a navigation call
 * or app.Open, and then work it through its commands. A command that opens a child screen is
 * started without awaiting; the child is taken from app.Screen and finished, and only then is the
 * parent's task awaited. Results are checked on view model state and on the request strings the
 * fake API logs; OpenMapAsync is shared with the map mode and location tests.
 */
using Android.App;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.ViewModels.CatchStats;
using RenvaRex.Core.ViewModels.CatchStats.Data;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.GeoLocation;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.ViewModels.Home;
using RenvaRex.Core.ViewModels.Maps;
using RenvaRex.Core.ViewModels.Maps.Utils;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Commands;
using RenvaRex.Core.ViewModels.Searches;

namespace RenvaRex.Tests.Jobs;

public class MapsAndFishingDataTests
{
    /// <summary>
    /// Seeds one free map mode whose data settings preset pins and a weather layer, one map item,
    /// one tile of clustered points and one location search hit. The tile key's 8/135/74 matches
    /// the Z, X and Y the test later sends to LoadTilesPointsCommand.
    /// </summary>
    private const string MapSeed = """
    {
      "/api/mapmodes/": [ { "id": "m1", "name": "Fishing", "isFree": true, "identityId": "other",
          "dataSettings": { "pins": [4], "weatherLayers": [1] } } ],
      "/api/map/items": { "items": [ { "id": "b1", "type": 1, "coordinates": { "latitude": 59.5, "longitude": 10.5 } } ] },
      "/api/map/tiles/8/135/74": [ { "latitude": 59.5, "longitude": 10.5, "count": 12 } ],
      "/api/location/search": { "status": 0, "result": { "items": [ { "id": "lake1", "title": "Big Lake", "type": 1,
          "locationInfo": { "coordinates": { "latitude": 61.0, "longitude": 9.0 } } } ], "tags": [] } }
    }
    """;

    /// <summary>
    /// Signs in, takes the map page from the home tabs by its tag and waits until the mode with id
    /// m1 is active, so callers start from a map whose mode settings are loaded. The seed passed to
    /// RunningApp.Start must hold a mode with id m1, or this wait cannot succeed.
    /// </summary>
    internal static async Task<DiscoverMapViewModel> OpenMapAsync(RunningApp app)
    {
        var home = (HomeViewModel)await app.SignInAsync();
        var map = (DiscoverMapViewModel)home.Pages.Single(p => p.Tag == HomeTab.Map.ToString()).ViewModel;
        await app.Until(() => map.MapModesSettings.ActiveMapMode?.Id == "m1");
        return map;
    }

    [Fact]
    public async Task DiscoverMapShowsItemsClustersSearchLayersAndWeatherTimeline()
    {
        using var app = RunningApp.Start(MapSeed);
        var map = await OpenMapAsync(app);
        var mapView = map.MapViewModelComponent;

        // The map view reports the settled camera and the tiles it draws.
        mapView.MapMovedCommand.Execute(new MapMovement { MapRegion = new MapRegion { Lat1 = 59, Long1 = 10, Lat2 = 60, Long2 = 11 }, Zoom = 8 });
        // The moved event makes the map request items for the region it reports; the seed answers
        // with the single item b1.
        await app.Until(() => mapView.NewMapItems.Any());
        Assert.Equal("b1", mapView.NewMapItems.Single().Id);
        // Tile coordinates go into the path as Z/X/Y, so X=135, Y=74, Z=8 gives
        // /api/map/tiles/8/135/74, the seeded tile.
        mapView.LoadTilesPointsCommand.Execute(new MapTilesCoordinates { X = 135, Y = 74, Z = 8 });
        await app.Until(() => app.Api.Requests.Contains("GET /api/map/tiles/8/135/74?"));
        // The request shows up in the log before its points are necessarily handled, so a short
        // pause lets the cluster of count 12 at 59.5, 10.5 be processed before the click near it.
        await Task.Delay(100);
        mapView.MapClickedCommand.Execute(new MapClick { Coordinates = new Coordinate(59.51, 10.51), TouchAreaRadio = 5, Zoom = 8 });
        // A click 0.01 degrees off the cluster at zoom 8 is expected to move the camera in to zoom
        // 10, two levels deeper.
        Assert.Equal(10, mapView.MapPosition.Zoom);

        // The command's task finishes only when the search screen closes, so it is kept and
        // awaited after the pick; meanwhile app.Screen is the search view model.
        var searching = map.ShowSearchCommand.ExecuteAsync();
        var search = (LocationSearchViewModel)app.Screen;
        await search.SearchCommand.ExecuteAsync("lake");
        await app.Until(() => search.SearchViewModelComponent.Items.OfType<FAListDataItem>().Any());
        await search.SearchViewModelComponent.ItemSelectedCommand.ExecuteAsync(search.SearchViewModelComponent.Items.OfType<FAListDataItem>().Single());
        await searching;
        // Picking the hit moves the camera onto its coordinates, latitude 61.
        Assert.Equal(61, mapView.MapPosition.Coordinates.Latitude);
        // The search request carries the visible region from the earlier move, so lat1=59 shows up
        // in its query next to searchText=lake.
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /api/location/search?searchText=lake") && r.Contains("lat1=59"));

        var timeline = map.WeatherTimelineViewModelComponent;
        timeline.ShowTimelineCommand.Execute(null);
        await app.Until(() => timeline.ShowTimelineControl);
        // The timeline lists the map's weather layers; radar starts selected from the mode's data
        // settings, and a tap on it empties the map's weather layer list.
        var radar = timeline.SelectedLayers.Single(l => l.Id == "weather_Radar");
        Assert.True(radar.Selected);
        radar.SelectCommand.Execute(null);
        await app.Until(() => !map.MapDataSettings.WeatherLayers.Any());

        // Same pattern as the search: the settings task ends once Done closes the layers screen,
        // and only then is the picked map type on the map's data settings.
        var editingLayers = map.ShowSettingsCommand.ExecuteAsync();
        var layers = (MapLayersAndFiltersViewModel)app.Screen;
        await layers.MapTypeClickCommand.ExecuteAsync(layers.MapTypes.Single(t => t.Id == MapType.Satellite));
        await layers.DoneCommand.ExecuteAsync();
        await editingLayers;
        Assert.Equal(MapType.Satellite, map.MapDataSettings.MapType);

        // Opened with empty settings, toggling one pin type and pressing Done writes exactly that
        // one-entry list to the stored map settings.
        var settings = await app.Open<DiscoverMapSettingsViewModel, MapDataSettings>(new MapDataSettings());
        settings.ToggleSelectCommand.Execute(EntityType.Gauge);
        await settings.DoneCommand.ExecuteAsync();
        Assert.Equal(new[] { EntityType.Gauge }, app.Resolve<IPreferences>().MapSettings.Pins);
    }

    [Fact]
    public async Task WeatherLayersStayLockedForAnUnpaidUser()
    {
        using var app = RunningApp.Start(MapSeed);
        var map = await OpenMapAsync(app);

        var editingLayers = map.ShowSettingsCommand.ExecuteAsync();
        var layers = (MapLayersAndFiltersViewModel)app.Screen;
        // For this unpaid user the lightning layer carries the VIP badge.
        var lightning = layers.WeatherComponent.Layers.OfType<WeatherLayerItemViewModel>().Single(l => l.Id == WeatherLayerType.Lightning);
        Assert.True(lightning.ShowVipBadge);
        layers.WeatherComponent.LayerClickCommand.Execute(lightning);
        // The click goes through a plain command, so a pause gives any async handling it starts
        // time to finish before Done closes the screen.
        await Task.Delay(300);
        await layers.DoneCommand.ExecuteAsync();
        await editingLayers;

        // The locked layer stays unselected, and the map keeps just the Radar layer it started
        // with.
        Assert.False(lightning.IsSelected);
        Assert.Equal(new[] { WeatherLayerType.Radar }, map.MapDataSettings.WeatherLayers);
    }

    /// <summary>
    /// The left bar's search and layers buttons keep the groups their behaviours make, which are
    /// equal (same section and flag, both Ids generated), so a set of the bar's groups holds one.
    /// </summary>
    [Fact]
    public async Task TheMapsLeftBarButtonsMakeOneGroup()
    {
        using var app = RunningApp.Start(MapSeed);
        var map = await OpenMapAsync(app);
        var toolbars = map.QuickActionsViewModelComponent;
        // LeftToolbarItems is null until the toolbars are built, so the groups are read only after
        // it is set.
        await app.Until(() => toolbars.LeftToolbarItems != null);

        Assert.Single(toolbars.LeftToolbarItems.Select(i => i.Behaviour.Group).ToHashSet());
    }
}

public class MapModesTests
{
    private const string Seed = """
    {
      "/api/mapmodes/": [
        { "id": "m1", "name": "Fishing", "isFree": true, "identityId": "other" },
        { "id": "mine", "name": "Mine", "isFree": false, "identityId": "u1" } ]
    }
    """;

    [Fact]
    public async Task PickingAFreeMapModeMakesItTheMaps()
    {
        // Seeds a second free mode, charts, whose data settings set map layers and whose tool
        // settings turn on the intel button and one quick action.
        using var app = RunningApp.Start("""
        {
          "/api/mapmodes/": [
            { "id": "m1", "name": "Fishing", "isFree": true, "identityId": "other" },
            { "id": "charts", "name": "Charts", "isFree": true, "identityId": "other", "dataSettings": { "layers": [1] },
              "toolsSettings": { "showIntelButton": true, "quickActions": [30012] } } ]
        }
        """);
        var map = await MapsAndFishingDataTests.OpenMapAsync(app);
        var toolbars = map.QuickActionsViewModelComponent;
        await app.Until(() => toolbars.LeftToolbarItems != null);
        // Before switching, the left bar holds only the search and layers buttons, in that order.
        Assert.Equal(new[] { "search", "layers" }, toolbars.LeftToolbarItems.Select(i => i.Id));

        // The modes screen's task is discarded; the wait covers both the screen opening and both
        // seeded modes loading.
        _ = map.ShowMapModesCommand.ExecuteAsync();
        await app.Until(() => app.Screen is MapModesViewModel modes && modes.DiscoverMapModes.Count == 2);
        var modes = (MapModesViewModel)app.Screen;
        await modes.MapModeClickCommand.ExecuteAsync(modes.DiscoverMapModes.Single(m => m.Id == "charts"));
        await app.Until(() => map.MapModesSettings.ActiveMapMode.Id == "charts");
        // Picking charts makes it the active mode and applies its data settings' layers to the map
        // view, where they show as the nautical charts layer.
        Assert.Equal(new[] { MapLayerType.NauticalCharts }, map.MapViewModelComponent.Layers);
        // Switching to a free mode sends no POST to the map modes endpoint.
        Assert.DoesNotContain(app.Api.Requests, r => r.StartsWith("POST /api/mapmodes"));

        // The picked mode's toolbars hold its intel button and quick actions; a pin toggle there shows the pins.
        Assert.NotNull(toolbars.ToolbarBy(MapQuickMenuOption.FeatureIntelFixed));
        // The toolbar's Command is cast to IMvxAsyncCommand so the toggle can be awaited; after it
        // the gauge pin is in the map's data settings and its toolbar item shows the red
        // indicator.
        await ((IMvxAsyncCommand)toolbars.ToolbarBy(MapQuickMenuOption.ToggleGauges).Command).ExecuteAsync();
        Assert.Contains(EntityType.Gauge, map.MapDataSettings.Pins);
        Assert.True(toolbars.ToolbarBy(MapQuickMenuOption.ToggleGauges).Appearance.Style.ShowRedIndicator);
    }

    [Fact]
    public async Task MapModeIsCreatedWithItsAvatarEditedAndDeleted()
    {
        // This seed holds a mode of another owner and one, mine, whose identityId is u1.
        using var app = RunningApp.Start(Seed);
        await app.SignInAsync();

        // Opens the create screen with a new MapMode and a name already filled in.
        var create = await app.Open<MapModeCreateOrEditViewModel, MapModeCreateOrEditViewModel.Parameters>(new() { MapMode = new MapMode(), Name = "Bass lakes" });
        // The avatar screen's task completes after Done, so the picked Bass avatar is on the mode
        // before Save runs.
        var editingAvatar = create.EditAvatarCommand.ExecuteAsync();
        var avatar = (MapModeAvatarEditViewModel)app.Screen;
        avatar.ItemSelectedCommand.Execute(avatar.Avatars.Single(a => a.Id == MapModeAvatars.Bass));
        avatar.DoneCommand.Execute();
        await editingAvatar;
        await create.SaveCommand.ExecuteAsync();
        // Reads what app.Api.Get returns for the collection path after the save as JSON with
        // capitalized property names, and checks the name and the avatar icon's number.
        var created = System.Text.Json.JsonDocument.Parse(app.Api.Get("/api/mapmodes/")).RootElement;
        Assert.Equal("Bass lakes", created.GetProperty("Name").GetString());
        Assert.Equal((int)MapModeAvatars.Bass, created.GetProperty("Avatar").GetProperty("Icon").GetInt32());

        var mine = new MapMode { Id = "mine", Name = "Mine", IdentityId = "u1" };
        // Edit mode on the existing mode saves to its own path, /api/mapmodes/mine, whose stored
        // body then holds the new description.
        var edit = await app.Open<MapModeCreateOrEditViewModel, MapModeCreateOrEditViewModel.Parameters>(new() { MapMode = mine, IsEdit = true });
        edit.Description = "Evening bite";
        await edit.SaveCommand.ExecuteAsync();
        Assert.Contains("Evening bite", app.Api.Get("/api/mapmodes/mine"));

        var delete = await app.Open<MapModeCreateOrEditViewModel, MapModeCreateOrEditViewModel.Parameters>(new() { MapMode = mine, IsEdit = true });
        // Delete asks for confirmation first: the task is kept, the last shown dialog's positive
        // button (-1 in Android's dialog constants) is clicked, and then the delete completes with
        // a DELETE request.
        var deleting = delete.DeleteCommand.ExecuteAsync();
        ((AlertDialog)Dialog.LastShown).Click(-1);
        await deleting;
        Assert.Contains("DELETE /api/mapmodes/mine", app.Api.Requests);
    }
}

public class CatchStatsTests
{
    [Fact]
    public async Task CatchIntelShowsTotalsHighlightsASpeciesAndReloadsWithFilters()
    {
        using var app = RunningApp.Start("""
        {
          "/api/anglers/u1/catchstats/overview": { "daysFished": 3, "totalFishCaught": 7, "totalUniqueByDimension": 2 },
          "/api/anglers/u1/catchstats/count": {},
          "/api/anglers/u1/catchstats": [ { "id": "pike", "name": "Pike", "total": 5 }, { "id": "perch", "name": "Perch", "total": 2 } ]
        }
        """);
        await app.SignInAsync();
        // The bundle asks for the catch data of user u1, which leads to the
        // /api/anglers/u1/catchstats paths seeded above.
        var bundle = new CatchStatsEntityStrategyBundle { DataEntityType = EntityType.Catch, ParentEntityType = EntityType.User, EntityId = "u1" };
        var intel = await app.Open<CatchIntelViewModel, CatchIntelViewModel.Parameters>(new() { CatchStatsStrategyBundle = bundle });
        var stats = intel.CatchStatsViewModelComponent;
        // Waits for both the two species rows and the overview, since the two load separately.
        await app.Until(() => stats.Items.Count == 2 && !stats.IsLoadingOverview);
        // The overview numbers arrive as strings: 3 days fished, 7 fish caught and 2 unique by
        // dimension.
        Assert.Equal(("3", "7", "2"), (stats.DaysFished, stats.TotalFishCaught, stats.UniqueByDimension));

        // Selecting the first row, pike, highlights it in the current dimension; the item is cast
        // through ICatchStatsListItem to the IListItem the command takes.
        await stats.ItemSelectedCommand.ExecuteAsync(stats.Items.OfType<ICatchStatsListItem>().First() as IListItem);
        Assert.True(stats.HasHighlightsAppliedToCurrentDimension);

        // The filters task ends after Done closes the filters screen.
        var filtering = intel.ChangeFiltersCommand.ExecuteAsync();
        var filters = (CatchFiltersViewModel)app.Screen;
        filters.ChangeTrophyCatchCommand.Execute("true");
        await filters.DoneCommand.ExecuteAsync();
        await filtering;
        Assert.True(intel.HasFiltersApplied);
        // The reload keeps the highlight, so the list query carries isTrophyCatch=true and
        // highlightFishSpeciesId=pike after dimension=1 and orderBy=1; the string must match
        // exactly, parameter order included.
        await app.Until(() => app.Api.Requests.Contains("GET /api/anglers/u1/catchstats?dimension=1&orderBy=1&isTrophyCatch=true&highlightFishSpeciesId=pike"));
        // The overview query takes the filter but neither the order nor the highlight.
        Assert.Contains("GET /api/anglers/u1/catchstats/overview?dimension=1&isTrophyCatch=true", app.Api.Requests);
    }
}

public class WaypointsTests
{
    [Fact]
    public async Task WaypointsListIsLockedForAFreeAccountAndOpensForOneTheServerSaysIsVip()
    {
        // The profile seeds a free account, next to a waypoints list that must not be fetched
        // while the feature is locked.
        using var app = RunningApp.Start("""{ "/api/anglers/u1/profile": { "id": "u1", "accountLevel": { "isVIP": false } }, "/api/v1/waypoints": { "status": 0, "result": { "items": [ { "id": "w1", "name": "Rock" } ] } } }""");
        await app.SignInAsync();

        var waypoints = (await OpenWaypointsAsync(app)).WaypointsViewModelComponent;

        Assert.True(waypoints.ShowVIPOverlay);
        Assert.False(waypoints.ShowImportButton);
        Assert.Empty(waypoints.Items);
        // A locked list makes no waypoints request at all.
        Assert.DoesNotContain(app.Api.Requests, r => r.Contains("waypoints"));

        // The account's own data now says VIP: the next start loads it.
        app.Api.SeedJson("""{ "/api/anglers/u1/profile": { "id": "u1", "accountLevel": { "isVIP": true } } }""");
        app.Restart();
        // Restart reloads the profile; the wait lets the membership service take up the VIP level
        // before the list is opened again.
        await app.Until(() => app.Resolve<IMembershipLevelService>().IsEnabled(Feature.Waypoints));
        waypoints = (await OpenWaypointsAsync(app)).WaypointsViewModelComponent;

        Assert.False(waypoints.ShowVIPOverlay);
        await app.Until(() => waypoints.Items.Any());
    }

    /// <summary>
    /// Opens the waypoints list for user u1 through app.Open, with a bundle naming waypoints as the
    /// data type.
    /// </summary>
    private static Task<RenvaRex.Core.ViewModels.Waypoints.WaypointsListViewModel> OpenWaypointsAsync(RunningApp app) =>
        app.Open<RenvaRex.Core.ViewModels.Waypoints.WaypointsListViewModel, RenvaRex.Core.ViewModels.Waypoints.WaypointsListViewModel.Parameters>(new()
        {
            CatchStatsStrategyBundle = new CatchStatsEntityStrategyBundle { DataEntityType = EntityType.Waypoint, ParentEntityType = EntityType.User, EntityId = "u1" },
        });
}

public class RecordsTests
{
    [Fact]
    public async Task FishingRecordsFromTheMoreMenuListASpeciesRecords()
    {
        using var app = RunningApp.Start("""
        {
          "/api/fishingrecords/filter/fishspecies/": [ { "type": 5, "id": "pike", "name": "Northern Pike" } ],
          "/api/fishingrecords/": [ { "owner": { "ownerId": "igfa", "ownerName": "IGFA" }, "count": 1,
              "items": [ { "recordItem": { "recordItemId": "r1", "category": "All Tackle" }, "record": { } } ] } ]
        }
        """);
        var home = (HomeViewModel)await app.SignInAsync();
        var more = (RenvaRex.Core.ViewModels.Home.More.MoreViewModel)home.Pages.Single(p => p.Tag == HomeTab.More.ToString()).ViewModel;
        // The More items load asynchronously, so the test waits for the records entry before
        // picking it.
        await app.Until(() => more.MoreItems?.Any(i => i.Name == "All Fishing Records") == true);

        // ItemSelectedCommand is cast to its generic async form so the pick can be awaited.
        await ((MvvmCross.Commands.IMvxAsyncCommand<RenvaRex.Core.ViewModels.Home.More.MoreDataModel>)more.ItemSelectedCommand)
            .ExecuteAsync(more.MoreItems.Single(i => i.Name == "All Fishing Records"));
        var species = (RenvaRex.Core.ViewModels.Records.RecordsFiltersViewModel)app.Screen;
        Assert.True(species.ShowSearch);
        // Picking the only species opens a second RecordsFiltersViewModel, titled with the species
        // name, whose items come from the records request filtered by fishSpeciesId=pike.
        await species.ItemSelectedCommand.ExecuteAsync(species.Items.Single());

        var records = (RenvaRex.Core.ViewModels.Records.RecordsFiltersViewModel)app.Screen;
        Assert.NotSame(species, records);
        Assert.Equal("Northern Pike", records.ViewName);
        Assert.NotEmpty(records.Items);
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /api/fishingrecords/?fishSpeciesId=pike"));
    }
}

public class LocationsTests
{
    [Fact]
    public async Task MapSearchPicksAFavouriteWaterAndTheMapMovesOntoIt()
    {
        using var app = RunningApp.Start("""
        {
          "/api/mapmodes/": [ { "id": "m1", "name": "Fishing", "isFree": true } ],
          "/api/favorites": [ { "id": "lake9", "type": 1, "name": "Home Lake", "location": { "latitude": 62.5, "longitude": 8.5 },
              "locationInfo": { "coordinates": { "latitude": 62.5, "longitude": 8.5 } } } ]
        }
        """);
        var map = await MapsAndFishingDataTests.OpenMapAsync(app);

        // Two nested screens: the search opens favorites, so the favorites task is awaited first
        // and the search task after it, each finishing once its screen closes.
        var searching = map.ShowSearchCommand.ExecuteAsync();
        var search = (LocationSearchViewModel)app.Screen;
        var picking = search.SearchViewModelComponent.ShowFavoritesCommand.ExecuteAsync();
        var favorites = (RenvaRex.Core.ViewModels.Favorites.FavoritesViewModel)app.Screen;
        // Takes the bodies-of-water page of the favorites pages by its tag.
        var waters = (RenvaRex.Core.ViewModels.Favorites.FavoritesListViewModel)favorites.Pages.Single(p => p.Tag == EntityType.BodyOfWater.ToString()).ViewModel;
        await app.Until(() => waters.Items.OfType<FAListDataItem>().Any());
        await waters.ItemSelectedCommand.ExecuteAsync(waters.Items.OfType<FAListDataItem>().Single());
        await picking;
        await searching;

        // The picked favorite's coordinates, latitude 62.5, become the map position.
        Assert.Equal(62.5, map.MapViewModelComponent.MapPosition.Coordinates.Latitude);
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /api/favorites?type=1"));
    }

    [Fact]
    public async Task RadiusPickerKeepsTheRadiusWithinItsLimits()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();
        var navigation = app.Resolve<IFANavigationService>();

        var picking = navigation.Navigate<RadiusLocationPickerViewModel, RadiusLocationPickerViewModel.Parameters, RadiusLocationPickerViewModel.Result>(
            new RadiusLocationPickerViewModel.Parameters { Coordinates = new Coordinate(59.5, 10.5) });
        var picker = (RadiusLocationPickerViewModel)app.Screen;
        // A distance of 500000 is over the picker's limit and comes back as 300000, while the
        // coordinates come back unchanged.
        picker.Distance = 500000;
        await picker.DoneCommand.ExecuteAsync();
        var result = await picking;

        Assert.Equal(300000, result.Distance);
        Assert.Equal(59.5, result.Coordinates.Latitude);
    }
}

public class FishSpeciesAndWatersTests
{
    /// <summary>
    /// Answers the region's species, one species profile, a species search, a water search, one
    /// water with its species, and a geocode naming a water for the missing report.
    /// </summary>
    private const string Seed = """
    {
      "/api/v1/FishSpeciesByUserLocation": { "status": 0, "result": [ { "id": "pike", "title": "Pike" } ] },
      "/api/v1/FishSpecies/pike": { "status": 0, "result": { "id": "pike", "title": "Pike" } },
      "/api/fishSpecies/search": { "status": 0, "result": [ { "id": "perch", "title": "Perch" } ] },
      "/api/v1/bodyofwater/search": { "status": 0, "result": [ { "id": "bow1", "waterName": "Mjosa" } ] },
      "/api/v1/bodyofwater/bow1": { "status": 0, "result": { "id": "bow1", "name": "Mjosa" } },
      "/api/v1/bodyofwater/bow1/fishspecies": { "status": 0, "result": [ { "id": "pike", "title": "Pike" } ] },
      "/api/v1/bodyofwater/geocode": { "status": 0, "result": { "waterName": "Little Pond" } }
    }
    """;

    /// <summary>
    /// Signs in a user whose fishing region is set (this machine has no location provider: the
    /// lists wait out the GPS request and fall back on the region) and opens a More menu entry.
    /// </summary>
    private static async Task<TViewModel> OpenFromMoreAsync<TViewModel>(RunningApp app)
    {
        var home = (HomeViewModel)await app.SignInAsync();
        // The region is set after sign-in and before the list opens, so the list's fallback finds
        // it.
        app.Resolve<IPreferences>().FishingRegion = new RenvaRex.Core.Models.Locations.FishingRegionModel { Latitude = 59.5, Longitude = 10.5, Radius = 50 };
        var more = (RenvaRex.Core.ViewModels.Home.More.MoreViewModel)home.Pages.Single(p => p.Tag == HomeTab.More.ToString()).ViewModel;
        await app.Until(() => more.MoreItems?.Any() == true);
        await ((MvvmCross.Commands.IMvxAsyncCommand<RenvaRex.Core.ViewModels.Home.More.MoreDataModel>)more.ItemSelectedCommand)
            .ExecuteAsync(more.MoreItems.First(i => i.ViewModelType == typeof(TViewModel)));
        return (TViewModel)(object)app.Screen;
    }

    private static async Task<FAListDataItem> FirstItemAsync(RenvaRex.Core.Lists.Collections.FAObservableCollection<IFAItem> items)
    {
        // Polls up to 300 times at 100 ms, about 30 seconds; if no data item arrives, First throws
        // on the empty sequence.
        for (var i = 0; i < 300 && !items.OfType<FAListDataItem>().Any(); i++)
            await Task.Delay(100);
        return items.OfType<FAListDataItem>().First();
    }

    [Fact]
    public async Task FishSpeciesLookupListsTheRegionsSpeciesSearchesAndOpensOne()
    {
        using var app = RunningApp.Start(Seed);
        var list = await OpenFromMoreAsync<RenvaRex.Core.ViewModels.FishSpecies.FishSpeciesListViewModel>(app);

        Assert.Equal("pike", (await FirstItemAsync(list.Items)).Id);
        // The region's 59.5 and 10.5 go into the species-by-location query as latitude and
        // longitude.
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /api/v1/FishSpeciesByUserLocation?") && r.Contains("latitude=59.5&longitude=10.5"));

        // A search lists its hits; clearing it lists the region's species again.
        await list.SearchAsync("perch");
        await app.Until(() => list.Items.OfType<FAListDataItem>().Any(i => i.Id == "perch"));
        // Clearing the search reloads the region's list, so Single finds pike alone again.
        await list.SearchTextCleared();
        var pike = list.Items.OfType<FAListDataItem>().Single();
        Assert.Equal("pike", pike.Id);
        await list.ShowDetailCommand.ExecuteAsync(pike);
        var detail = (RenvaRex.Core.ViewModels.FishSpecies.PagedFishSpeciesDetailViewModel)app.Screen;
        // Profile is set once the detail screen has loaded the species.
        await app.Until(() => detail.Profile != null);
    }

    [Fact]
    public async Task NearbyWatersOpenAWaterWithItsSpeciesAndReportAMissingOne()
    {
        using var app = RunningApp.Start(Seed);
        var list = await OpenFromMoreAsync<RenvaRex.Core.ViewModels.BodyofWater.BodyOfWaterListViewModel>(app);

        await list.ShowDetailCommand.ExecuteAsync(await FirstItemAsync(list.Items));
        var detail = (RenvaRex.Core.ViewModels.BodyofWater.PagedBodyOfWaterDetailViewModel)app.Screen;
        await app.Until(() => detail.Profile != null);
        // The detail's Species page lists the water's species from
        // /api/v1/bodyofwater/bow1/fishspecies.
        var species = (RenvaRex.Core.ViewModels.BodyofWater.BodyOfWaterSpeciesViewModel)detail.Pages.Single(p => p.Tag == "Species").ViewModel;
        Assert.Equal("pike", (await FirstItemAsync(species.Items)).Id);

        // The report screen's task is discarded; the loop below waits until the water name comes
        // in from the geocode answer, Little Pond.
        _ = list.ReportMissingCommand.ExecuteAsync();
        await app.Until(() => app.Screen is RenvaRex.Core.ViewModels.BodyofWater.ReportMissingBodyOfWaterViewModel);
        var report = (RenvaRex.Core.ViewModels.BodyofWater.ReportMissingBodyOfWaterViewModel)app.Screen;
        for (var i = 0; i < 300 && !report.IsBowNameLoaded; i++)
            await Task.Delay(100);
        Assert.Equal("Little Pond", report.Name);
        report.Notes = "Behind the farm";
        // Keeps the last shown dialog so the answer goes to the new one the report opens, pressing
        // its positive button, -1.
        var before = Dialog.LastShown;
        var reporting = report.ReportCommand.ExecuteAsync();
        await app.AnswerDialogAsync(-1, shown => shown != before);
        await reporting;
        // The notes reach the missing water reports endpoint.
        Assert.Contains("Behind the farm", app.Api.Get("/api/missingreports/bodiesofwater"));
    }

    [Fact]
    public async Task RefreshingAWatersSpeciesDropsTheNextPageInFlightAndShowsTheEmptyStateOnceTheWaterHasNone()
    {
        using var app = RunningApp.Start(Seed);
        // The first page carries token s2, and that token's 50-item page answers perch, so a
        // second page exists to be in flight during the refresh.
        app.Api.SeedJson("""
            {
              "/api/v1/bodyofwater/bow1/fishspecies": { "status": 0, "token": "s2", "result": [ { "id": "pike", "title": "Pike" } ] },
              "/api/v1/bodyofwater/bow1/fishspecies?token=s2&numberOfItems=50": { "status": 0, "result": [ { "id": "perch", "title": "Perch" } ] }
            }
            """);
        await app.SignInAsync();
        var species = await app.Open<RenvaRex.Core.ViewModels.BodyofWater.BodyOfWaterSpeciesViewModel, RenvaRex.Core.ViewModels.BodyofWater.BodyOfWaterSpeciesViewModel.Parameters>(new("bow1", "Mjosa"));
        Assert.Equal("pike", (await FirstItemAsync(species.Items)).Id);

        // A pull to refresh while the second page is still loading lists the first page alone.
        var nextPage = species.RequestMoreDataCommand.ExecuteAsync();
        await species.RefreshCommand.ExecuteAsync();
        await nextPage;
        Assert.Equal(["pike"], species.Items.OfType<FAListDataItem>().Select(i => i.Id));

        // Once the water has no species left, a refresh shows the empty state.
        app.Api.SeedJson("""{ "/api/v1/bodyofwater/bow1/fishspecies": { "status": 0, "result": [] } }""");
        // With an empty list seeded, the refresh shows the action view with the NoSpecies title.
        await species.RefreshCommand.ExecuteAsync();
        Assert.True(species.ShouldShowActionView);
        Assert.Equal(RenvaRex.Core.Resources.Strings.NoSpecies, species.MessageTitle);
    }

    [Fact]
    public async Task FishSpeciesSelectorReturnsThePickedSpecies()
    {
        using var app = RunningApp.Start(Seed);
        await app.SignInAsync();
        // The picker needs the fishing region for its species list.
        app.Resolve<IPreferences>().FishingRegion = new RenvaRex.Core.Models.Locations.FishingRegionModel { Latitude = 59.5, Longitude = 10.5, Radius = 50 };

        // Navigates with a result type, so the task resolves with the selected species when the
        // picker closes.
        var picking = app.Resolve<IFANavigationService>().Navigate<RenvaRex.Core.ViewModels.FishSpecies.FishSpeciesPickerViewModel,
            RenvaRex.Core.ViewModels.FishSpecies.FishSpeciesPickerViewModel.Parameters, IEnumerable<RenvaRex.Core.Models.Common.IdDescription<string>>>(
            new RenvaRex.Core.ViewModels.FishSpecies.FishSpeciesPickerViewModel.Parameters { SelectedFishSpecies = new List<RenvaRex.Core.Models.Common.IdDescription<string>>() });
        var picker = (RenvaRex.Core.ViewModels.FishSpecies.FishSpeciesPickerViewModel)app.Screen;
        for (var i = 0; i < 300 && !picker.Items.OfType<RenvaRex.Core.Lists.Items.FishSpecies.SelectableFishSpeciesListItem>().Any(); i++)
            await Task.Delay(100);
        await picker.ToggleItemSelectedCommand.ExecuteAsync(picker.Items.OfType<RenvaRex.Core.Lists.Items.FishSpecies.SelectableFishSpeciesListItem>().First());
        // Back closes the picker and returns the toggled selection, here only pike.
        await picker.BackCommand.ExecuteAsync();

        Assert.Equal("pike", (await picking).Single().Id);
    }
}
