/*
 * Exercises the app's exported back doors the way a UI test calls them. Each test starts a
 * RunningApp whose API answers from canned JSON keyed by path, optionally prefixed with an HTTP
 * verb. It then signs in and calls a back door through Invoke. Invoke finds the single method on
 * the running MvxAndroidApplication whose Export attribute carries the given name and invokes it
 * by reflection. Every back door returns a string: JSON for the feed summary, and "True" or
 * "False" for the removals.
 */
using System.Reflection;
using System.Text.Json;
using Java.Interop;
using MvvmCross.Platforms.Android.Views;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.ViewModels.Home;
using RenvaRex.Core.ViewModels.Home.Feed;

namespace RenvaRex.Tests.Jobs;

public class BackdoorTests
{
    [Fact]
    public async Task TheFeedSummaryBackDoorReportsTheAdsOfTheLoadedFeed()
    {
        // The feed holds one post followed by two type-18 cards; the assertions read
        // advertisementType 0 as the internal ad and 1 as the external one.
        using var app = RunningApp.Start("""
            { "/api/feed/global": [
                { "id": "p1", "type": 4, "title": "Pike", "identityId": "u2", "identityName": "Ann" },
                { "id": "ad0", "type": 18, "advertisementType": 0, "title": "Reels", "identityName": "Shop" },
                { "id": "ad1", "type": 18, "advertisementType": 1 } ] }
            """);
        // The summary is taken only after both the feeds container and its current page have
        // finished initializing, so the seeded items are already loaded.
        var home = (HomeViewModel)await app.SignInAsync();
        var feeds = (FeedsHomeViewModel)home.Pages[home.PageIndex].ViewModel;
        await feeds.InitializeTask.Task;
        await ((NewGlobalFeedViewModel)feeds.Pages[feeds.PageIndex].ViewModel).InitializeTask.Task;

        var json = Invoke("GetUITestFeedSummaryAsJson");

        using var summary = JsonDocument.Parse(json);
        var internalAd = summary.RootElement.GetProperty("FirstInternalAd");
        // Post p1 is at index 0, so ad0 right after it reports Position 1; its OwnerName comes
        // from the seeded identityName.
        Assert.Equal(("ad0", 1, "Shop"), (internalAd.GetProperty("Id").GetString(), internalAd.GetProperty("Position").GetInt32(), internalAd.GetProperty("OwnerName").GetString()));
        // The external ad slot stays a placeholder: the ad network has no ad here.
        Assert.Equal(JsonValueKind.Null, summary.RootElement.GetProperty("FirstExternalAd").ValueKind);
    }

    [Fact]
    public async Task TheFeedSummaryBackDoorSkipsFeedCardsThatAreNoPosts()
    {
        // The type-26 card comes before the ad, so the summary must look past a card that is not a
        // post to find ad0.
        using var app = RunningApp.Start("""
            { "/api/feed/global": [
                { "id": "r1", "type": 26, "reviewables": [ { "id": "g1", "type": 1, "description": "Reel" } ] },
                { "id": "ad0", "type": 18, "advertisementType": 0, "title": "Reels", "identityName": "Shop" } ] }
            """);
        var home = (HomeViewModel)await app.SignInAsync();
        var feeds = (FeedsHomeViewModel)home.Pages[home.PageIndex].ViewModel;
        await feeds.InitializeTask.Task;
        var feed = (NewGlobalFeedViewModel)feeds.Pages[feeds.PageIndex].ViewModel;
        await feed.InitializeTask.Task;
        // The check goes by type name as a string, confirming that the first card became a review
        // prompt and not a post.
        Assert.Contains(feed.Items, i => i.GetType().Name == "FeedReviewPromptItem");

        var json = Invoke("GetUITestFeedSummaryAsJson");

        using var summary = JsonDocument.Parse(json);
        Assert.Equal("ad0", summary.RootElement.GetProperty("FirstInternalAd").GetProperty("Id").GetString());
    }

    [Fact]
    public async Task TheRemoveBrandBackDoorRemovesAGearBrandOfTheSignedInAngler()
    {
        // In the $$ raw string a single brace is literal JSON and {{...}} interpolates, so the
        // route embeds the numeric value of BrandType.Gear under user u1.
        using var app = RunningApp.Start($$"""{ "DELETE /api/users/u1/brands/{{(int)BrandType.Gear}}/b1": {} }""");
        await app.SignInAsync();

        Assert.Equal("True", Invoke("RemoveBrand", "b1"));

        // The back door has already returned "True"; the test polls until the DELETE shows up
        // among the recorded requests.
        await app.Until(() => app.Api.Requests.Contains($"DELETE /api/users/u1/brands/{(int)BrandType.Gear}/b1"));
    }

    [Fact]
    public async Task TheProfileRemovalBackDoorsReportADeletionTheApiRefusesAsFailed()
    {
        // "$status": 500 makes each of the three routes fail, so each back door must report
        // "False".
        using var app = RunningApp.Start("""
            { "DELETE /api/account/profile/image": { "$status": 500, "$body": {} },
              "DELETE /api/account/profile/cover": { "$status": 500, "$body": {} },
              "POST /api/v1/tackleGear/remove": { "$status": 500, "$body": {} } }
            """);
        await app.SignInAsync();

        Assert.Equal("False", Invoke("RemoveProfilePhoto"));
        Assert.Equal("False", Invoke("RemoveCoverPhoto"));
        Assert.Equal("False", Invoke("RemoveGearItem", "t1"));
    }

    /// <summary>Calls a back door of the running application by its exported name, as a UI test does.</summary>
    private static string Invoke(string name, params object[] args)
        => (string)MvxAndroidApplication.Instance.GetType().GetMethods()
            .Single(m => m.GetCustomAttribute<ExportAttribute>()?.Name == name)
            .Invoke(MvxAndroidApplication.Instance, args);
}
