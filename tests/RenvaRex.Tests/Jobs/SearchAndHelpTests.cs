/*
 * Tests global search, location search, the More menu's rules link, the help tutorials and
 * feedback, the QA membership switches and feature feedback, each against seeded or empty fake API
 * answers. Lakes seeds one location search answer with a LAKE tag and one item with coordinates.
 * OpenFromMoreAsync signs in, finds the More page by its tag, runs its select command on the
 * single matching item and returns the screen that opened; OpenHelpAsync uses it to reach Help.
 * Device position and permission answers are set before sign-in where a test depends on them.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.Models.CommunityFeedback;
using RenvaRex.Core.Models.Help;
using RenvaRex.Core.ViewModels.CommunityFeedback;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Help;
using RenvaRex.Core.ViewModels.Home;
using RenvaRex.Core.ViewModels.Home.More;
using RenvaRex.Core.ViewModels.InAppBrowser;
using RenvaRex.Core.ViewModels.QaBackdoor;
using RenvaRex.Core.ViewModels.GlobalSearch;
using RenvaRex.Core.ViewModels.GlobalSearch.Data;
using RenvaRex.Core.ViewModels.Searches;

namespace RenvaRex.Tests.Jobs;

public class SearchAndHelpTests
{
    /// <summary>
    /// One search result with coordinates, tagged LAKE, under search token s1.
    /// </summary>
    private const string Lakes = """
        {"/api/location/search": {"status": 0, "searchToken": "s1", "result": {"tags": ["LAKE"], "items": [
            {"id": "l1", "title": "Loch Ness", "locationInfo": {"coordinates": {"latitude": 57.3, "longitude": -4.45}}}]}}}
        """;

    [Fact]
    public async Task GlobalSearchListsWhatTheServerFindsWithItsTags()
    {
        using var app = RunningApp.Start(Lakes);
        await app.SignInAsync();
        var search = await app.Open<GlobalSearchViewModel, GlobalSearchViewModel.Parameters>(new());

        await search.SearchCommand.ExecuteAsync("loch");

        var found = search.ListViewModelComponent.Items.OfType<GlobalSearchListItemViewModel>().Single();
        Assert.Equal("Loch Ness", found.Name.ToString());
        // An All tag comes first, and the server's LAKE tag is shown as Lake.
        Assert.Equal(new[] { "All", "Lake" }, search.ListViewModelComponent.Tags.Select(t => t.Name));
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /api/location/search?searchText=loch"));
    }

    [Fact]
    public async Task GlobalSearchForATypedCoordinateListsItsDistanceFromTheDevice()
    {
        using var app = RunningApp.Start(Lakes);
        Android.Gms.Location.FusedLocationProviderClient.FixedPosition = (57.3, -4.45);
        await app.SignInAsync();
        var search = await app.Open<GlobalSearchViewModel, GlobalSearchViewModel.Parameters>(new());

        await search.SearchCommand.ExecuteAsync("57.4, -4.45");

        // A typed coordinate becomes its own result, whose Id joins latitude and longitude with a
        // plus sign.
        var coordinate = search.ListViewModelComponent.Items.OfType<GlobalSearchListItemViewModel>().First(i => i.Id == "57.4+-4.45");
        // Only the latitude differs, by 0.1 degree, and at about 111 km per degree of latitude
        // that gives 11.1 km.
        Assert.Equal("11.1 km away", coordinate.Subtitle.ToString());
    }

    [Fact]
    public async Task LocationSearchFindsAPlaceAndPickingItCloses()
    {
        using var app = RunningApp.Start(Lakes);
        Android.Gms.Location.FusedLocationProviderClient.FixedPosition = (60.1699, 24.9384);
        // Every permission prompt is answered yes.
        Android.App.Activity.PermissionPromptAnswer = _ => true;
        var home = await app.SignInAsync();
        // Location services are enabled before the search opens, so a device fix is available to
        // it.
        await app.Resolve<INativeLocationAuthorizationService>().EnableLocationServicesAsync();
        var search = await app.Open<LocationSearchViewModel, LocationSearchViewModel.Parameters>(new());
        var args = new RenvaRex.Core.ViewModels.Searches.Data.MapSearchArgs();
        // ModifySearchArgs is re-run on each poll until the args carry the device's latitude.
        await app.Until(() => { search.ModifySearchArgs(args); return args.MyLocation?.Latitude == 60.1699; }); // the device's fix follows the region's

        await search.ForceSearchCommand.ExecuteAsync("loch");
        await app.Until(() => search.SearchViewModelComponent.Items.OfType<FAListDataItem>().Any(), 10);
        var found = search.SearchViewModelComponent.Items.OfType<FAListDataItem>().Single();
        Assert.Equal("Loch Ness", found.CleanTitle);
        // The search request must end with the device fix's coordinates.
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /api/location/search?searchText=loch") && r.EndsWith("&latitude=60.1699&longitude=24.9384"));

        await search.SearchViewModelComponent.ItemSelectedCommand.ExecuteAsync(found);

        // Picking a result closes the search and returns to the screen returned by sign-in.
        Assert.Same(home, app.Screen);
    }

    /// <summary>Signs in and picks the item of the More menu, as the user does; returns the screen that opened.</summary>
    private static async Task<IMvxViewModel> OpenFromMoreAsync(RunningApp app, Func<MoreDataModel, bool> item)
    {
        var home = (HomeViewModel)await app.SignInAsync();
        // The More page is found by its Tag, and there must be exactly one.
        var more = (MoreViewModel)home.Pages.Single(p => p.Tag == "More").ViewModel;
        // Cast to the async command type so the selection can be awaited.
        await ((IMvxAsyncCommand<MoreDataModel>)more.ItemSelectedCommand).ExecuteAsync(more.MoreItems.Single(item));
        return app.Screen;
    }

    private static async Task<HelpViewModel> OpenHelpAsync(RunningApp app)
        => (HelpViewModel)await OpenFromMoreAsync(app, i => i.ViewModelType == typeof(HelpViewModel));

    [Fact]
    public async Task IgfaRulesOpenTheirAddressInTheInAppBrowser()
    {
        using var app = RunningApp.Start();

        var browser = (InAppBrowserViewModel)await OpenFromMoreAsync(app, i => i.Name == "IGFA™ Rules");

        Assert.StartsWith("https://igfa.org/international-angling-rules/", browser.LaunchUrl);
    }

    [Fact]
    public async Task HelpOpensTheTutorialsInTheInAppBrowserWhoseAddressCanBeCopied()
    {
        using var app = RunningApp.Start();
        var help = await OpenHelpAsync(app);

        await help.ItemSelectedCommand.ExecuteAsync(help.Items.Single(i => i.Item == HelpItemId.QuickTipVideoTutorials));
        var browser = (InAppBrowserViewModel)app.Screen;
        // Copying must put the browser's launch address on the system clipboard, checked below
        // against the same address.
        browser.CopyUrlCommand.Execute(null);

        Assert.Equal("https://www.vimeo.com/renvarex", browser.LaunchUrl);
        var clipboard = (Android.Content.ClipboardManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.ClipboardService);
        Assert.Equal("https://www.vimeo.com/renvarex", clipboard.PrimaryClip.GetItemAt(0).Text);
    }

    [Fact]
    public async Task FeedbackFromHelpIsSentAndCloses()
    {
        using var app = RunningApp.Start();
        var help = await OpenHelpAsync(app);
        await help.ItemSelectedCommand.ExecuteAsync(help.Items.Single(i => i.Item == HelpItemId.Feedback));
        var feedback = (FeedbackViewModel)app.Screen;

        // Sending an empty message only sets the validation message.
        await feedback.SendCommand.ExecuteAsync();
        Assert.Equal("Please tell us what you think.", feedback.ValidationMessage);
        // The surrounding spaces are allowed; the check below looks only for the trimmed text
        // inside the body.
        feedback.Message = " More lakes please ";
        await feedback.SendCommand.ExecuteAsync();

        Assert.Contains("More lakes please", app.Api.Get("/api/feedback"));
        // Sending closes the feedback screen and returns to Help.
        Assert.Same(help, app.Screen);
    }

    [Fact]
    public async Task QaBackDoorSwitchesCycleAndOutliveARestart()
    {
        using var app = RunningApp.Start();
        var backdoors = app.Resolve<IMembershipQaBackdoors>();
        var preferences = app.Resolve<IPreferences>();

        // An untouched feature reads Ignore; the first toggle gives No and the second Yes.
        Assert.Equal(QaMembershipClaimStatus.No, backdoors.ToogleHasClaimFor(preferences, AdvertisableFeatures.AdFree));
        Assert.Equal(QaMembershipClaimStatus.Yes, backdoors.ToogleHasClaimFor(preferences, AdvertisableFeatures.AdFree));
        Assert.Equal(QaMembershipStatus.No, backdoors.ToogleIsAdvertisableFor(preferences, MembershipDiscoveryPlacements.VipMapBadge));
        // After Restart the services are resolved again, and the toggled values must read back
        // unchanged.
        app.Restart();

        backdoors = app.Resolve<IMembershipQaBackdoors>();
        preferences = app.Resolve<IPreferences>();
        Assert.Equal(QaMembershipClaimStatus.Yes, backdoors.GetHasClaimFor(preferences, AdvertisableFeatures.AdFree));
        Assert.Equal(QaMembershipStatus.No, backdoors.GetIsAdvertisableFor(preferences, MembershipDiscoveryPlacements.VipMapBadge));
        // A feature never toggled still reads Ignore after the restart.
        Assert.Equal(QaMembershipClaimStatus.Ignore, backdoors.GetHasClaimFor(preferences, AdvertisableFeatures.PostInsights));
    }
    [Fact]
    public async Task FeatureFeedbackSendsAnAnswerAndWithdrawsItWhenTappedAgain()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync(verified: true);
        var feedback = await app.Open<EntityFeaturesFeedbackViewModel, EntityFeaturesFeedbackViewModel.Parameters>(new()
        {
            EntityId = "l1",
            EntityType = RenvaRex.Core.Enums.EntityType.Location,
            EntityFeaturesFeedback = new[] { new EntityFeatureFeedback { FeatureId = 7, Name = "Parking", YesCount = 2 } },
            UserEntityFeaturesFeedback = Array.Empty<UserEntityFeatureFeedback>(),
        });
        var parking = feedback.EntityFeaturesViewModelComponent.Items.Single();

        // The first Yes sends the answer value 1; a second Yes withdraws it with a DELETE and
        // clears Answer.
        await parking.YesCommand.ExecuteAsync();
        await parking.YesCommand.ExecuteAsync();

        Assert.Contains(app.Api.Requests, r => r.StartsWith("POST /api/") && r.EndsWith("/l1/feedback?feature=7&value=1"));
        Assert.Contains(app.Api.Requests, r => r.StartsWith("DELETE /api/") && r.EndsWith("/l1/feedback?feature=7"));
        Assert.Null(parking.Answer);
    }
}
