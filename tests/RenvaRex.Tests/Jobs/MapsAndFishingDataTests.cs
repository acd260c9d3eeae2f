using Android.App;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home;
using RenvaRex.Core.ViewModels.Maps;
using RenvaRex.Core.ViewModels.Maps.Utils;
using RenvaRex.Core.ViewModels.Searches;

namespace RenvaRex.Tests.Jobs;

public class MapsAndFishingDataTests
{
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

    /// <summary>Waits for work the screen started without awaiting (debounced searches, delayed pushes).</summary>
    internal static async Task Until(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
            await Task.Delay(50);
        Assert.True(condition());
    }

    internal static async Task<DiscoverMapViewModel> OpenMapAsync(RunningApp app)
    {
        var home = (HomeViewModel)await app.SignInAsync();
        var map = (DiscoverMapViewModel)home.Pages.Single(p => p.Tag == HomeTab.Map.ToString()).ViewModel;
        await Until(() => map.MapModesSettings.ActiveMapMode?.Id == "m1");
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
        await Until(() => mapView.NewMapItems.Any());
        Assert.Equal("b1", mapView.NewMapItems.Single().Id);
        mapView.LoadTilesPointsCommand.Execute(new MapTilesCoordinates { X = 135, Y = 74, Z = 8 });
        await Until(() => app.Api.Requests.Contains("GET /api/map/tiles/8/135/74?"));
        await Task.Delay(100);
        mapView.MapClickedCommand.Execute(new MapClick { Coordinates = new Coordinate(59.51, 10.51), TouchAreaRadio = 5, Zoom = 8 });
        Assert.Equal(10, mapView.MapPosition.Zoom);

        var searching = map.ShowSearchCommand.ExecuteAsync();
        var search = (LocationSearchViewModel)app.Screen;
        await search.SearchCommand.ExecuteAsync("lake");
        await Until(() => search.SearchViewModelComponent.Items.OfType<FAListDataItem>().Any());
        await search.SearchViewModelComponent.ItemSelectedCommand.ExecuteAsync(search.SearchViewModelComponent.Items.OfType<FAListDataItem>().Single());
        await searching;
        Assert.Equal(61, mapView.MapPosition.Coordinates.Latitude);
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /api/location/search?searchText=lake") && r.Contains("lat1=59"));

        var timeline = map.WeatherTimelineViewModelComponent;
        timeline.ShowTimelineCommand.Execute(null);
        await Until(() => timeline.ShowTimelineControl);
        var radar = timeline.SelectedLayers.Single(l => l.Id == "weather_Radar");
        Assert.True(radar.Selected);
        radar.SelectCommand.Execute(null);
        await Until(() => !map.MapDataSettings.WeatherLayers.Any());

        var editingLayers = map.ShowSettingsCommand.ExecuteAsync();
        var layers = (MapLayersAndFiltersViewModel)app.Screen;
        await layers.MapTypeClickCommand.ExecuteAsync(layers.MapTypes.Single(t => t.Id == MapType.Satellite));
        await layers.DoneCommand.ExecuteAsync();
        await editingLayers;
        Assert.Equal(MapType.Satellite, map.MapDataSettings.MapType);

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
        var lightning = layers.WeatherComponent.Layers.OfType<WeatherLayerItemViewModel>().Single(l => l.Id == WeatherLayerType.Lightning);
        Assert.True(lightning.ShowVipBadge);
        layers.WeatherComponent.LayerClickCommand.Execute(lightning);
        await Task.Delay(300);
        await layers.DoneCommand.ExecuteAsync();
        await editingLayers;

        Assert.False(lightning.IsSelected);
        Assert.Equal(new[] { WeatherLayerType.Radar }, map.MapDataSettings.WeatherLayers);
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
    public async Task MapModeIsCreatedWithItsAvatarEditedAndDeleted()
    {
        using var app = RunningApp.Start(Seed);
        await app.SignInAsync();

        var create = await app.Open<MapModeCreateOrEditViewModel, MapModeCreateOrEditViewModel.Parameters>(new() { MapMode = new MapMode(), Name = "Bass lakes" });
        var editingAvatar = create.EditAvatarCommand.ExecuteAsync();
        var avatar = (MapModeAvatarEditViewModel)app.Screen;
        avatar.ItemSelectedCommand.Execute(avatar.Avatars.Single(a => a.Id == MapModeAvatars.Bass));
        avatar.DoneCommand.Execute();
        await editingAvatar;
        await create.SaveCommand.ExecuteAsync();
        var created = System.Text.Json.JsonDocument.Parse(app.Api.Get("/api/mapmodes/")).RootElement;
        Assert.Equal("Bass lakes", created.GetProperty("Name").GetString());
        Assert.Equal((int)MapModeAvatars.Bass, created.GetProperty("Avatar").GetProperty("Icon").GetInt32());

        var mine = new MapMode { Id = "mine", Name = "Mine", IdentityId = "u1" };
        var edit = await app.Open<MapModeCreateOrEditViewModel, MapModeCreateOrEditViewModel.Parameters>(new() { MapMode = mine, IsEdit = true });
        edit.Description = "Evening bite";
        await edit.SaveCommand.ExecuteAsync();
        Assert.Contains("Evening bite", app.Api.Get("/api/mapmodes/mine"));

        var delete = await app.Open<MapModeCreateOrEditViewModel, MapModeCreateOrEditViewModel.Parameters>(new() { MapMode = mine, IsEdit = true });
        var deleting = delete.DeleteCommand.ExecuteAsync();
        ((AlertDialog)Dialog.LastShown).Click(-1);
        await deleting;
        Assert.Contains("DELETE /api/mapmodes/mine", app.Api.Requests);
    }
}
