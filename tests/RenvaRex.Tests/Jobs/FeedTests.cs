/*
 * Drives the home screen's feed view models through a running app that answers API requests from a
 * JSON seed. Each test signs in and reaches its view model through a screen or app.Open. It then
 * checks items, flags and the request log in app.Api.Requests. The cases are the global feed with
 * an ad placeholder, an empty following feed whose tab survives a restart, random catch discovery,
 * the activity list, a page's followers, and the reply sent for each announcement button.
 */
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Announcements;
using RenvaRex.Core.ViewModels.ActionList;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Core.ViewModels.Home;
using RenvaRex.Core.ViewModels.Home.Activity;
using RenvaRex.Core.ViewModels.Home.Discovery;
using RenvaRex.Core.ViewModels.Home.Feed;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.Core.ViewModels.Home.More;

namespace RenvaRex.Tests.Jobs;

public class FeedTests
{
    /// <summary>
    /// The first reply hands out token t2, and the bracketed key answers the request that sends it.
    /// That reply's false MoreOlder header ends the list. The ad item is second in the first reply,
    /// so the placeholder is expected at index 1. The pending requests route returns true for the
    /// More tab's groups entry.
    /// </summary>
    private const string GlobalFeed = """
        {
          "/api/feed/global": { "$headers": { "X-Pagination-Token": "t2", "X-Response-Id": "r1" }, "$body": [
            { "id": "p1", "type": 4, "title": "Pike", "identityId": "u2", "identityName": "Ann" },
            { "id": "ad1", "type": 18, "advertisementType": 1 },
            { "id": "p2", "type": 10, "title": "Sunset", "identityId": "u3", "identityName": "Bo" } ] },
          "/api/feed/global [X-Pagination-Token=t2]": { "$headers": { "X-Pagination-MoreOlder": "false" }, "$body": [
            { "id": "p3", "type": 4, "title": "Perch", "identityId": "u2", "identityName": "Ann" } ] },
          "/api/account/groups/pendingrequests": true
        }
        """;

    [Fact]
    public async Task HomeShowsItsTabsAndTheGlobalFeedLoadsRefreshesAndPagesWithAdPlaceholders()
    {
        using var app = RunningApp.Start(GlobalFeed);
        var home = (HomeViewModel)await app.SignInAsync();
        Assert.Equal(new[] { "Feed", "Map", "More" }, home.Pages.Select(p => p.Tag));
        var feeds = (FeedsHomeViewModel)home.Pages[home.PageIndex].ViewModel;
        await feeds.InitializeTask.Task;
        Assert.Same(feeds, FeedsHomeViewModel.Instance);
        var feed = (NewGlobalFeedViewModel)feeds.Pages[feeds.PageIndex].ViewModel;
        await feed.InitializeTask.Task;

        // The Cast only succeeds if the ad placeholder is also a FeedPostItem, which keeps ad1
        // between p1 and p2 as the server sent it.
        Assert.Equal(new[] { "p1", "ad1", "p2" }, feed.Items.Cast<FeedPostItem>().Select(i => i.Id));
        var ad = Assert.IsType<FeedExternalAdItem>(feed.Items[1]);
        // The second item of the first page reports position 1 and page 1, and its external ad is
        // still Pending.
        Assert.Equal((1, 1, AdType.Pending), (ad.AdPosition, ad.AdPage, ad.ExternalAdType));
        Assert.NotNull(ad.AdConnector);
        Assert.False(feed.ReachedDataEnd);

        // Paging sends token t2 and appends p3 after the first page. The false MoreOlder header on
        // that reply sets ReachedDataEnd.
        await feed.RequestMoreDataCommand.ExecuteAsync();
        Assert.Equal(new[] { "p1", "ad1", "p2", "p3" }, feed.Items.Cast<FeedPostItem>().Select(i => i.Id));
        Assert.True(feed.ReachedDataEnd);

        // Refresh replaces the list with the first page again instead of appending, so three items
        // remain. By the end the log holds three GETs of the bare path.
        await feed.RefreshCommand.ExecuteAsync();
        Assert.Equal(3, feed.Items.Count);
        Assert.Equal(3, app.Api.Requests.Count(r => r == "GET /api/feed/global"));

        // Pages[2] is More, going by the tag order asserted above. Its single groups entry carries
        // HasPendingRequests from the seeded true.
        var more = (MoreViewModel)home.Pages[2].ViewModel;
        await more.InitializeTask.Task;
        Assert.True(more.MoreItems.OfType<MoreDataModel<GroupsViewModel.Parameters>>().Single().LaunchArgs.HasPendingRequests);
    }

    [Fact]
    public async Task AnEmptyFollowingFeedShowsItsEmptyMessageAndIsOpenedNextTime()
    {
        using var app = RunningApp.Start("""{ "/api/feed/following": [] }""");
        var home = (HomeViewModel)await app.SignInAsync();
        var feeds = (FeedsHomeViewModel)home.Pages[home.PageIndex].ViewModel;
        await feeds.InitializeTask.Task;

        // Page indexes follow FeedsType's values, so casting Following selects that tab, which
        // then loads its own feed.
        feeds.PageIndex = (int)FeedsType.Following;
        var feed = (NewFollowingFeedViewModel)feeds.Pages[feeds.PageIndex].ViewModel;
        await feed.InitializeTask.Task;

        Assert.Empty(feed.Items);
        Assert.True(feed.MessageViewModelComponent.ShowMessage);
        Assert.Equal(Strings.NoActivity, feed.MessageViewModelComponent.Message.Title);
        // Restart rebuilds the screens, and the new feeds home must reopen on Following: the last
        // selected tab outlives the restart.
        app.Restart();
        var reopened = (FeedsHomeViewModel)((HomeViewModel)app.Screen).Pages[0].ViewModel;
        await reopened.InitializeTask.Task;
        Assert.Equal((int)FeedsType.Following, reopened.PageIndex);
    }

    [Fact]
    public async Task DiscoverShowsRandomCatchesAndRefreshingShowsANewSet()
    {
        using var app = RunningApp.Start("""{ "/api/v1/catch/random?numberOfItems=102": { "status": 0, "result": [ { "id": "c1" }, { "id": "c2" } ] } }""");
        await app.SignInAsync();

        var discover = await app.Open<DiscoveryRandomCatchesViewModel>();
        await app.Until(() => discover.Items != null, 2);
        Assert.Equal(new[] { "c1", "c2" }, discover.Items.Select(c => c.Id));

        // Seeding the same key again swaps the reply. Seeing c3 alone proves the refresh asked the
        // server again and replaced the old set.
        app.Api.SeedJson("""{ "/api/v1/catch/random?numberOfItems=102": { "status": 0, "result": [ { "id": "c3" } ] } }""");
        await discover.RefreshCommand.ExecuteAsync();
        Assert.Equal("c3", Assert.Single(discover.Items).Id);
        Assert.False(discover.IsRefreshing);
    }

    [Fact]
    public async Task ActivityListShowsTheUsersActivitiesAndDropsOnesThatCannotBeRead()
    {
        // The second activity's metadata lacks the name and isFollowing fields that the first has,
        // and it is the row expected to be dropped.
        using var app = RunningApp.Start("""
            { "/api/activities": [
                { "id": "a1", "activityType": 3, "title": "Ann follows you", "metadata": { "activityIdentityId": "u2", "activityIdentityName": "Ann", "isFollowing": "false" } },
                { "id": "a2", "activityType": 3, "title": "broken", "metadata": { "activityIdentityId": "u3" } } ] }
            """);
        await app.SignInAsync();
        var activity = await app.Open<ActivityHomeViewModel, int>(0);
        var you = (MyActivitiesTabViewModel)activity.Pages[activity.PageIndex].ViewModel;
        await you.InitializeTask.Task;

        var row = Assert.IsType<FAListDataItem>(Assert.Single(you.Items));
        Assert.Equal("a1", row.Id);
        Assert.True(you.ReachedDataEnd);
    }

    [Fact]
    public async Task ActionListShowsAPagesFollowersAndFollowsOne()
    {
        using var app = RunningApp.Start("""{ "/api/pages/pg1/followers": [ { "id": "u2", "fullName": "Ann" } ] }""");
        await app.SignInAsync();

        var list = await app.Open<ActionListViewModel, ActionListViewModel.Parameters>(new ActionListViewModel.Parameters
        {
            Mode = ActionListViewModel.Mode.PageFollowers, EntityId = "pg1", EntityName = "Bass Club",
        });
        var row = Assert.IsType<FAListDataItem>(Assert.Single(list.Items));
        Assert.Equal("u2", row.Id);

        // The row's action follows that angler: it posts to the angler's follow route and marks
        // the action as executed.
        await list.ActionCommand.ExecuteAsync(row);
        Assert.Contains("POST /api/anglers/u2/follow", app.Api.Requests);
        Assert.True(row.Action.IsActionExecuted);
    }

    /// <summary>
    /// Each dialog button maps to the response value that the announcement POST must carry: -1
    /// (positive) to 1, and -2 (negative) to 4.
    /// </summary>
    [Theory]
    [InlineData(-1, 1)]
    [InlineData(-2, 4)]
    public async Task TheAnswerToTheGlobalAnnouncementIsReported(int button, int action)
    {
        using var app = RunningApp.Start("""
            { "/api/announcement/": { "$headers": { "X-Response-Id": "r9" }, "$body": { "id": "an1", "title": "News", "content": "Season opens", "mainActionText": "Read" } },
              "POST /api/announcement/an1?response=1": {}, "POST /api/announcement/an1?response=4": {} }
            """);
        await app.SignInAsync();

        // The announcement task is left unawaited so that its dialog can be answered.
        // AnswerDialogAsync picks the dialog whose message is the seeded content.
        var shown = app.Resolve<IGlobalAnnouncementsManager>().ShowPendingAnnouncementIfConditionsAreMet(CancellationToken.None);
        await app.AnswerDialogAsync(button, d => d.Message == "Season opens", 2);

        Assert.True(await shown);
        Assert.Contains($"POST /api/announcement/an1?response={action}", app.Api.Requests);
    }
}
