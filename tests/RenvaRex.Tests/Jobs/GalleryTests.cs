/*
 * Checks galleries reached through real navigation. The first path goes from the More tab into the
 * bodies of water list and a water's tabs. There, catches group under month headers and page with
 * the server's token. The second is the own profile, whose waypoints tab stays empty and sends
 * nothing without membership. Shown turns each list item into a string so that a whole list can be
 * compared at once.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.BodyofWater;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Galleries;
using RenvaRex.Core.ViewModels.Galleries.Data;
using RenvaRex.Core.ViewModels.Home;
using RenvaRex.Core.ViewModels.Home.More;

namespace RenvaRex.Tests.Jobs;

public class GalleryTests
{
    [Fact]
    public async Task A_waters_tabs_open_and_its_catches_gallery_pages_by_month()
    {
        // The first catches reply returns token t2, which the next-page route expects along with
        // numberOfItems=21. The first two updateDate values fall in one month and the third in the
        // month before.
        using var app = RunningApp.Start("""
        {
          "/api/v1/bodyofwater/search": { "status": 0, "result": [ { "id": "bow1", "waterName": "Mjosa" } ] },
          "/api/v1/bodyofwater/bow1": { "status": 0, "result": { "id": "bow1", "name": "Mjosa" } },
          "/api/v1/bodyofwater/MostRecentCatches": { "status": 0, "token": "t2", "result": [ { "id": "c1", "updateDate": 1718445600 }, { "id": "c2", "updateDate": 1718359200 } ] },
          "/api/v1/bodyofwater/MostRecentCatches?id=bow1&token=t2&numberOfItems=21": { "status": 0, "result": [ { "id": "c3", "updateDate": 1715767200 } ] }
        }
        """);
        var home = (HomeViewModel)await app.SignInAsync();
        app.Resolve<IPreferences>().FishingRegion = new RenvaRex.Core.Models.Locations.FishingRegionModel { Latitude = 59.5, Longitude = 10.5, Radius = 50 };
        var more = (MoreViewModel)home.Pages.Single(p => p.Tag == HomeTab.More.ToString()).ViewModel;
        await app.Until(() => more.MoreItems?.Any() == true, 15);
        // The command is cast to its async interface so the navigation can be awaited.
        await ((MvvmCross.Commands.IMvxAsyncCommand<MoreDataModel>)more.ItemSelectedCommand).ExecuteAsync(more.MoreItems.First(i => i.ViewModelType == typeof(BodyOfWaterListViewModel)));
        var waters = (BodyOfWaterListViewModel)app.Screen;
        await app.Until(() => waters.Items.OfType<FAListDataItem>().Any(), 15);
        await waters.ShowDetailCommand.ExecuteAsync(waters.Items.OfType<FAListDataItem>().First());
        var water = (PagedBodyOfWaterDetailViewModel)app.Screen;

        var catches = (GalleryViewModel)water.Pages.Single(p => p.Tag == EntityType.Catch.ToString()).ViewModel;
        await app.Until(() => catches.Items.OfType<GalleryListItem>().Count() == 2 && !catches.IsLoading, 15);
        Assert.Equal("Catches", catches.ViewName);
        // After the first page, a trailing non-tile item stands for more to load, since a token
        // came back.
        Assert.Equal(new[] { "June 2024", "c1", "c2", "loading" }, catches.Items.Select(Shown));

        await catches.RequestMoreDataCommand.ExecuteAsync();
        // Paging adds a second month header for c3, and the trailing item goes because the second
        // reply has no token.
        Assert.Equal(new[] { "June 2024", "c1", "c2", "May 2024", "c3" }, catches.Items.Select(Shown));

        // The water's other post types have no listing call: their tabs open empty.
        var spots = (GalleryViewModel)water.Pages.Single(p => p.Tag == EntityType.Location.ToString()).ViewModel;
        await app.Until(() => spots.IsEmpty, 15);
        Assert.Equal("Fishing spots", spots.ViewName);
    }

    [Fact]
    public async Task The_own_profiles_waypoints_tab_stays_empty_without_the_waypoints_membership()
    {
        using var app = RunningApp.Start("""{ "/api/anglers/u1/profile": { "id": "u1", "firstName": "Me" }, "/api/waypoints": { "items": [ { "id": "w1", "name": "Rock" } ] } }""");
        await app.SignInAsync();

        var profile = await app.Open<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(new() { AnglerProfile = new AnglerDetailModel { Id = "u1" } });
        await app.Until(() => profile.Pages?.Any() == true, 15);
        var waypoints = (GalleryViewModel)profile.Pages.Single(p => p.Tag == "Waypoints").ViewModel;

        await waypoints.InitializeTask.TaskCompleted;
        Assert.Empty(waypoints.Items);
        // The waypoints route is seeded, yet no request mentioning waypoints may be sent.
        Assert.DoesNotContain(app.Api.Requests, r => r.Contains("waypoints"));
    }

    /// <summary>
    /// Headers show their name, tiles their id, and anything else counts as the loading row.
    /// </summary>
    private static string Shown(IListItem item) => item switch
    {
        HeaderListItem header => header.Name.ToString(),
        GalleryListItem tile => tile.Id,
        _ => "loading",
    };
}
