/*
 * Drives community screens through their view models: angler profiles, follower lists, finding
 * anglers, groups, business pages, admin actions and mention suggestions. Each test runs on a
 * RunningApp seeded with canned JSON. A route key can carry a verb, a query and a bracketed header
 * condition. Tests sign in, open a view model directly or through a command, then poll with
 * app.Until for asynchronous loads and assert on app.Screen and on app.Api.Requests, the recorded
 * "VERB path" strings. Dialogs are answered through the static Dialog.LastShown, so Confirm and
 * the photo-step loop tell a new dialog from an old one only by instance. Most tests have a
 * 60-second timeout, so a poll that never matches fails instead of hanging.
 */
using Android.App;
using MvvmCross.Commands;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.AccountVerification;
using RenvaRex.Core.ViewModels.Admin;
using RenvaRex.Core.ViewModels.Admin.Utils;
using RenvaRex.Core.ViewModels.CatchStats;
using RenvaRex.Core.ViewModels.Comments.Data;
using RenvaRex.Core.ViewModels.FAPages;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Tests.Jobs;

public class CommunityTests
{
    /// <summary>Runs a command that asks for confirmation and confirms it, as the user taps the positive button.</summary>
    private static async Task Confirm(Func<Task> command)
    {
        // The dialog already on record is remembered so that a stale one is never clicked. The
        // loop then polls every 10 ms until a different AlertDialog is showing.
        var before = Dialog.LastShown;
        // The command is started but not awaited yet: it is only awaited after the click, so it
        // can be waiting on its dialog in the meantime.
        var run = command();
        while (!(Dialog.LastShown is AlertDialog dialog && dialog != before && dialog.IsShowing))
            await Task.Delay(10);
        ((AlertDialog)Dialog.LastShown).Click(-1);
        await run;
    }

    /// <summary>
    /// Keeps only data rows, skipping headers and other IFAItem kinds, and yields their CleanTitle.
    /// </summary>
    private static IEnumerable<string> Titles(IEnumerable<IFAItem> items) => items.OfType<FAListDataItem>().Select(i => i.CleanTitle);

    /// <summary>Seed lines for group g2, owned by the signed-in angler, with Ann Reel as its one member and no admins.</summary>
    private const string OwnedGroupG2 = """
        "/api/groups/g2": { "id": "g2", "name": "Carp Crew", "visibility": 2, "joinPolicy": 1, "membership": 4, "membersCount": 2 },
        "/api/groups/g2/members/active": [ { "id": "a2", "fullName": "Ann Reel", "membership": 1 } ],
        "/api/groups/g2/members/admin": []
        """;

    /// <summary>Signs in and opens group g2's people screen (members, admins, requests, blocked) from its details.</summary>
    private static async Task<GroupPeopleViewModel> OpenGroupPeopleAsync(RunningApp app)
    {
        await app.SignInAsync();
        // The Group passed in carries only the id, so the details screen must load the rest from
        // the seeded /api/groups/g2.
        var details = await app.Open<GroupDetailsViewModel, GroupDetailsViewModel.Parameters>(new GroupDetailsViewModel.Parameters { Group = new Group { Id = "g2" } });
        await details.ShowMembersCommand.ExecuteAsync();
        // The command navigates, so the new screen is read from app.Screen. Its pages are used
        // later by index: 0 members, 2 requests, 3 blocked.
        return Assert.IsType<GroupPeopleViewModel>(app.Screen);
    }

    [Fact(Timeout = 60000)]
    public async Task AnAnglersProfileIsShownFollowedUnfollowedAndBlocked()
    {
        using var app = RunningApp.Start("""
            { "/api/anglers/a2/profile": { "id": "a2", "firstName": "Ann", "lastName": "Reel", "userName": "annreel", "followerCount": 3 } }
            """);
        // Sign-in is done before opening any screen.
        await app.SignInAsync();

        var profile = await app.Open<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(
            new AnglerProfileViewModel.Parameters { AnglerProfile = new AnglerDetailModel { Id = "a2" } });
        Assert.Equal("@annreel", profile.UserName);
        Assert.False(profile.IsFollowing);

        // MainActionCommand toggles following. With the seeded followerCount of 3, following shows
        // "4".
        await profile.MainActionCommand.ExecuteAsync();
        Assert.True(profile.IsFollowing);
        Assert.Equal("4", profile.FollowersCount);
        await profile.MainActionCommand.ExecuteAsync();
        Assert.False(profile.IsFollowing);
        // Filtering the requests to the follow route shows a POST then a DELETE, in that order.
        Assert.Equal(new[] { "POST /api/anglers/a2/follow", "DELETE /api/anglers/a2/follow" }, app.Api.Requests.Where(r => r.EndsWith("/follow")));

        // Blocking asks for confirmation, so the command runs through Confirm.
        await Confirm(() => profile.ToggleBlockCommand.ExecuteAsync());
        Assert.True(profile.IsBlocked);
        Assert.Contains("POST /api/anglers/a2/blocked", app.Api.Requests);
    }

    [Fact(Timeout = 60000)]
    public async Task AFollowTheServerRefusesLeavesTheAnglerUnfollowed()
    {
        // The follow POST answers 500 with an error body.
        using var app = RunningApp.Start("""
            {
              "/api/anglers/a2/profile": { "id": "a2", "firstName": "Ann", "followerCount": 3 },
              "POST /api/anglers/a2/follow": { "$status": 500, "$body": { "errorCode": "X" } }
            }
            """);
        await app.SignInAsync();

        var profile = await app.Open<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(
            new AnglerProfileViewModel.Parameters { AnglerProfile = new AnglerDetailModel { Id = "a2" } });
        await profile.MainActionCommand.ExecuteAsync();

        // After the failed call, the angler is still shown as unfollowed and the count stays at
        // the seeded "3".
        Assert.False(profile.IsFollowing);
        Assert.Equal("3", profile.FollowersCount);
    }

    [Fact(Timeout = 60000)]
    public async Task RefreshingAnAnglersFollowersDropsTheNextPageInFlightAndShowsTheEmptyStateOnceTheyHaveNone()
    {
        // The first page answers with an X-Pagination-Token header of f2. The bracketed key serves
        // the second page only to a request carrying that token.
        using var app = RunningApp.Start("""
            {
              "/api/anglers/a2/followers": { "$headers": { "X-Pagination-Token": "f2" }, "$body": [ { "id": "a3", "fullName": "Sam Cast" } ] },
              "/api/anglers/a2/followers [X-Pagination-Token=f2]": [ { "id": "a4", "fullName": "Kim Hook" } ]
            }
            """);
        await app.SignInAsync();
        var followers = await app.Open<AnglerProfileFollowersViewModel, AnglerProfileFollowersViewModel.Parameters>(
            new AnglerProfileFollowersViewModel.Parameters { AnglerProfile = new AnglerDetailModel { Id = "a2", FirstName = "Ann" } });
        // The first page must be listed before the next page can be requested.
        await app.Until(() => followers.Items.OfType<FAListDataItem>().Any());

        // A pull to refresh while the second page is still loading lists the first page alone.
        var nextPage = followers.RequestMoreDataCommand.ExecuteAsync();
        await followers.RefreshCommand.ExecuteAsync();
        await nextPage;
        Assert.Equal(["a3"], followers.Items.OfType<FAListDataItem>().Select(i => i.Id));

        // Once the angler has no followers left, a refresh shows the empty state.
        app.Api.SeedJson("""{ "/api/anglers/a2/followers": [] }""");
        await followers.RefreshCommand.ExecuteAsync();
        Assert.True(followers.ShouldShowActionView);
        Assert.Equal(Strings.Followers_EmptyTitle, followers.MessageTitle);
    }

    [Fact(Timeout = 60000)]
    public async Task TheAnglersTabOfAnAnglersFollowingListsTheAnglersTheyFollow()
    {
        using var app = RunningApp.Start("""{ "/api/anglers/a2/followed/anglers": [ { "id": "a3", "fullName": "Sam Cast" } ] }""");
        await app.SignInAsync();

        var following = await app.Open<AnglerFollowingViewModel, AnglerFollowingViewModel.Parameters>(
            new AnglerFollowingViewModel.Parameters { AnglerProfile = new AnglerDetailModel { Id = "a2", FirstName = "Ann" } });
        // The current page of the following screen is the anglers tab, whose list loads from the
        // followed/anglers route.
        var anglers = (AnglerProfileFollowingEntitiesViewModel)following.Pages[following.PageIndex].ViewModel;

        await app.Until(() => anglers.Items.OfType<FAListDataItem>().Any(i => i.Id == "a3"));
    }

    [Fact(Timeout = 60000)]
    public async Task FindAnglersSuggestsAnglersAndSearchesThem()
    {
        // Recommendations are served to a POST. The search is seeded under the full query the
        // screen sends, including the empty excludeMembersOf.
        using var app = RunningApp.Start("""
            {
              "POST /api/anglers/recommendations": [ { "id": "a3", "name": "Sam Cast", "description": "Popular" } ],
              "/api/anglers?searchterm=ann&excludeMembersOf=": [ { "id": "a2", "fullName": "Ann Reel", "userName": "annreel" } ]
            }
            """);
        await app.SignInAsync();

        var find = await app.Open<FindAnglersViewModel>();
        var suggested = Assert.IsType<SuggestedAnglersViewModel>(find.Pages[0].ViewModel);
        // ViewAppeared starts the suggestions load, which finishes asynchronously, hence the poll.
        suggested.ViewAppeared();
        await app.Until(() => Titles(suggested.Items).Contains("Sam Cast"));

        // Execute does not return the search's task, so the results are polled for.
        find.SearchCommand.Execute("ann");
        await app.Until(() => Titles(find.SearchItems).Any());
        Assert.Contains("Ann Reel", Titles(find.SearchItems));
        // The list's first header names the search term.
        Assert.Equal("Results for ann in RenvaRex", find.SearchItems.OfType<FAListHeaderItem>().First().Title);
    }

    [Fact(Timeout = 60000)]
    public async Task ContactsAndFacebookAnglersAskForAccessThatThisDeviceDoesNotGive()
    {
        // Nothing is seeded: these flows stop at the permission step before calling the API.
        using var app = RunningApp.Start();
        await app.SignInAsync();

        var find = await app.Open<FindAnglersViewModel>();
        var contacts = Assert.IsType<ContactsAnglersViewModel>(find.Pages[1].ViewModel);
        contacts.ViewAppeared();
        // MainButtonCommand is assigned once the permission check finishes, so its appearance
        // marks the screen as configured.
        await app.Until(() => contacts.MainButtonCommand != null);
        Assert.True(contacts.ShowMessage);
        // Before the button is pressed, the title is the in-app permission text formatted with
        // "Find".
        Assert.Equal(string.Format(Strings.Permissions_ContactsOnAppTitle, "Find"), contacts.Title);
        await ((IMvxAsyncCommand)contacts.MainButtonCommand).ExecuteAsync();
        // After the button is pressed and access is still not given, the title points to the
        // settings instead.
        Assert.Equal(Strings.Permissions_ContactsOnSettingsTitle, contacts.Title);

        var facebook = await app.Open<FacebookAnglersViewModel, FacebookAnglersViewModel.Parameters>(new FacebookAnglersViewModel.Parameters());
        await facebook.ConfigureFindFacebookFriendsScreenAsync();
        Assert.True(facebook.ShowMessage);
        await ((IMvxAsyncCommand)facebook.MainButtonCommand).ExecuteAsync();
        // Even after both buttons are pressed, the screen keeps its message and no friend-list
        // request is sent.
        await ((IMvxAsyncCommand)facebook.InviteFacebookFriendsCommand).ExecuteAsync();
        Assert.True(facebook.ShowMessage);
        Assert.DoesNotContain(app.Api.Requests, r => r.Contains("list-from-facebook"));
    }

    /// <summary>
    /// The group is seeded with membersCount 7, which the join test expects to become "8".
    /// </summary>
    private const string Group = """{ "id": "g1", "name": "Bass Club", "visibility": 1, "joinPolicy": 1, "membership": 5, "membersCount": 7 }""";

    [Fact(Timeout = 60000)]
    public async Task GroupsAreListedJoinedAndLeft()
    {
        // The $$ string keeps the JSON braces literal while {{Group}} inlines the constant. The
        // same group is served in the recommended list and by its id.
        using var app = RunningApp.Start($$"""
            { "/api/groups/mine?includePending=True": [], "/api/groups/recommended": [ {{Group}} ], "/api/groups/g1": {{Group}} }
            """);
        await app.SignInAsync();

        var groups = await app.Open<GroupsViewModel, GroupsViewModel.Parameters>(new GroupsViewModel.Parameters());
        // "mine" is seeded empty, so the single data row is the recommended group.
        var item = groups.Items.OfType<FAListDataItem>().Single();
        Assert.Equal("Bass Club", item.CleanTitle);
        await groups.ItemSelectedCommand.ExecuteAsync(item);

        var details = Assert.IsType<GroupDetailsViewModel>(app.Screen);
        Assert.Equal(MembershipState.NonMember, details.Membership);
        // Joining is asynchronous, so the membership state is polled rather than read at once.
        await details.MainActionCommand.ExecuteAsync();
        await app.Until(() => details.Membership == MembershipState.Member);
        // The member count goes from the seeded 7 to "8" after joining.
        Assert.Equal("8", details.MembersCount);
        // Leaving asks for confirmation.
        await Confirm(() => details.LeaveCommand.ExecuteAsync());
        await app.Until(() => details.Membership == MembershipState.NonMember);
        // Exactly one POST and then one DELETE reach the members/me route.
        Assert.Equal(new[] { "POST /api/groups/g1/members/me", "DELETE /api/groups/g1/members/me" }, app.Api.Requests.Where(r => r.Contains("/members/me")));
    }

    [Fact(Timeout = 60000)]
    public async Task AnInviteOnlyGroupIsNotJoinedFromItsDetails()
    {
        using var app = RunningApp.Start("""
            { "/api/groups/g3": { "id": "g3", "name": "Secret Spot", "visibility": 2, "joinPolicy": 2, "membership": 5 } }
            """);
        await app.SignInAsync();

        var details = await app.Open<GroupDetailsViewModel, GroupDetailsViewModel.Parameters>(new GroupDetailsViewModel.Parameters { Group = new Group { Id = "g3" } });
        // For this seeded group the main action must not send any join request.
        await details.MainActionCommand.ExecuteAsync();

        Assert.Equal(MembershipState.NonMember, details.Membership);
        Assert.DoesNotContain(app.Api.Requests, r => r.Contains("/members/me"));
    }

    [Fact(Timeout = 60000)]
    public async Task AGroupIsCreatedByAVerifiedAnglerOnly()
    {
        using var app = RunningApp.Start("""{ "/api/groups/mine?includePending=True": [], "/api/groups/recommended": [] }""");
        await app.SignInAsync();
        var groups = await app.Open<GroupsViewModel, GroupsViewModel.Parameters>(new GroupsViewModel.Parameters());

        // The signed-in account is not verified, so creating a group leads to the verification
        // screen instead.
        await groups.CreateGroupCommand.ExecuteAsync();
        Assert.IsType<VerifyAccountViewModel>(app.Screen);

        // As if the account had been verified since (the signed-in stand-in user is not).
        app.Resolve<IPreferences>().IsAccountVerified = true;
        await groups.CreateGroupCommand.ExecuteAsync();
        var create = Assert.IsType<GroupCreationBasicViewModel>(app.Screen);
        create.GroupName = "Pike Hunters";
        // A name alone does not enable creation; it becomes executable only once a description is
        // set as well.
        Assert.False(create.CreateCommand.CanExecute());
        create.Description = "We fish for pike all year round on the northern lakes";
        await create.CreateCommand.ExecuteAsync();

        // The body posted to /api/groups carries the new name. Afterwards the flow moves on to
        // inviting anglers, with a Done button shown.
        Assert.Contains("Pike Hunters", app.Api.Get("/api/groups"));
        var invite = Assert.IsType<FindAnglersViewModel>(app.Screen);
        Assert.True(invite.ShowDone);
    }

    [Fact(Timeout = 60000)]
    public async Task AGroupWithCatchesOpensItsCatchIntelWithItsFilters()
    {
        using var app = RunningApp.Start("""
            {
              "/api/groups/g4": { "id": "g4", "name": "Pike Pals", "visibility": 1, "joinPolicy": 1, "membership": 1 },
              "/api/groups/g4/catchstats/overview": { "daysFished": 2, "totalFishCaught": 5, "totalUniqueByDimension": 1 },
              "/api/groups/g4/catches/filteroptions": { "fishSpecies": [ { "id": "pike", "name": "Pike", "total": 5 } ] }
            }
            """);
        await app.SignInAsync();

        var details = await app.Open<GroupDetailsViewModel, GroupDetailsViewModel.Parameters>(new GroupDetailsViewModel.Parameters { Group = new Group { Id = "g4" } });
        // Page 0 of the details is the About tab. It offers catch stats for this group, whose
        // catchstats routes are seeded.
        var about = (GroupDetailsAboutViewModel)details.Pages[0].ViewModel;
        Assert.True(about.ShowCatchStatsButton);
        await about.ShowCatchStatsCommand.ExecuteAsync();
        var intel = Assert.IsType<CatchIntelViewModel>(app.Screen);
        // TotalFishCaught is a string; it reaches the seeded total of 5 once the overview loads.
        await app.Until(() => intel.CatchStatsViewModelComponent.TotalFishCaught == "5");

        // The filters command is started and not awaited; the test reads app.Screen right after to
        // find the filters screen.
        _ = intel.ChangeFiltersCommand.ExecuteAsync();
        var filters = Assert.IsType<CatchFiltersViewModel>(app.Screen);
        // The species picker appears once the seeded filter options with one species are loaded.
        await app.Until(() => filters.ShowSpeciesPicker);
    }

    [Fact(Timeout = 60000)]
    public async Task AGroupOwnerSeesMembersAndApprovesRequests()
    {
        // The shared g2 routes are spliced into this seed next to a pending request from a3.
        using var app = RunningApp.Start($$"""
            {
              {{OwnedGroupG2}},
              "/api/groups/g2/members/pending": [ { "id": "a3", "fullName": "Sam Cast", "membership": 2 } ]
            }
            """);
        var people = await OpenGroupPeopleAsync(app);
        var members = (GroupMembersViewModel)people.Pages[0].ViewModel;
        await app.Until(() => Titles(members.Items).Contains("Ann Reel"));
        var requests = (GroupDetailsRequestsViewModel)people.Pages[2].ViewModel;
        await app.Until(() => Titles(requests.Items).Contains("Sam Cast"));

        // Approving all sends a single PUT to the pending/accept route.
        await requests.ApproveAllCommand.ExecuteAsync();
        Assert.Contains("PUT /api/groups/g2/members/pending/accept", app.Api.Requests);
    }

    [Fact(Timeout = 60000)]
    public async Task TheBlockedTabTakesInAMemberBlockedAfterAProfileWasOpenedFromIt()
    {
        using var app = RunningApp.Start($$"""
            {
              {{OwnedGroupG2}},
              "/api/groups/g2/members/pending": [],
              "/api/groups/g2/blocked": [ { "id": "a4", "fullName": "Bob Snag", "membership": 1000 } ]
            }
            """);
        var people = await OpenGroupPeopleAsync(app);
        var members = (GroupMembersViewModel)people.Pages[0].ViewModel;
        // Page 3 of the people screen is the Blocked tab.
        var blocked = (GroupBlockedViewModel)people.Pages[3].ViewModel;
        await app.Until(() => Titles(blocked.Items).Contains("Bob Snag"));

        // Bob's profile is opened from the Blocked tab; meanwhile Ann is blocked on the Members tab.
        await blocked.ItemSelectedCommand.ExecuteAsync(blocked.Items.OfType<FAListDataItem>().First());
        Assert.IsType<AnglerProfileViewModel>(app.Screen);
        // The server's blocked list now also holds a2. This message is what the Members tab would
        // publish after blocking a2.
        app.Api.SeedJson("""{ "/api/groups/g2/blocked": [ { "id": "a4", "fullName": "Bob Snag", "membership": 1000 }, { "id": "a2", "fullName": "Ann Reel", "membership": 1000 } ] }""");
        app.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish(new MemberStateChangedMessage(members, members.Group, new GroupMember { Id = "a2" }, MembershipState.Blocked));

        // The Blocked tab, though no longer on screen, must pick up a2 by reloading.
        await app.Until(() => Titles(blocked.Items).Contains("Ann Reel"));
    }

    [Fact(Timeout = 60000)]
    public async Task TheBlockedTabReloadsFromItsFirstPageAndAppendsLaterPages()
    {
        // The blocked list pages with token p2, and the second page holds a5.
        using var app = RunningApp.Start($$"""
            {
              {{OwnedGroupG2}},
              "/api/groups/g2/members/pending": [],
              "/api/groups/g2/blocked": { "$headers": { "X-Pagination-Token": "p2" }, "$body": [ { "id": "a4", "fullName": "Bob Snag", "membership": 1000 } ] },
              "/api/groups/g2/blocked [X-Pagination-Token=p2]": [ { "id": "a5", "fullName": "Cat Hook", "membership": 1000 } ]
            }
            """);
        var people = await OpenGroupPeopleAsync(app);
        var members = (GroupMembersViewModel)people.Pages[0].ViewModel;
        var blocked = (GroupBlockedViewModel)people.Pages[3].ViewModel;
        await app.Until(() => Titles(blocked.Items).Contains("Bob Snag"));

        // Ann is blocked on the Members tab while only the first page is shown.
        app.Api.SeedJson("""{ "/api/groups/g2/blocked": { "$headers": { "X-Pagination-Token": "p2" }, "$body": [ { "id": "a2", "fullName": "Ann Reel", "membership": 1000 }, { "id": "a4", "fullName": "Bob Snag", "membership": 1000 } ] } }""");
        // The message makes the Blocked tab reload from its first page, which now holds a2 and a4
        // with the same next-page token.
        app.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish(new MemberStateChangedMessage(members, members.Group, new GroupMember { Id = "a2" }, MembershipState.Blocked));
        await app.Until(() => Titles(blocked.Items).Contains("Ann Reel"));

        // Scrolling to the end appends the next page; a member of the first page still opens.
        await blocked.RequestMoreDataCommand.ExecuteAsync();
        Assert.Equal(new[] { "Ann Reel", "Bob Snag", "Cat Hook" }, Titles(blocked.Items));
        // Selecting a4 from the reloaded first page must still open its profile.
        await blocked.ItemSelectedCommand.ExecuteAsync(blocked.Items.OfType<FAListDataItem>().First(i => i.Id == "a4"));
        Assert.IsType<AnglerProfileViewModel>(app.Screen);
    }

    [Fact(Timeout = 60000)]
    public async Task AnOwnerEditsAGroupAndTheEditIsPut()
    {
        // The PUT answers with the number 3.
        using var app = RunningApp.Start("""{ "PUT /api/groups": 3 }""");
        await app.SignInAsync(verified: true);
        // The test keeps its own reference to the group so it can read the Version the edit writes
        // back.
        var group = new Group { Id = "g2", Name = "Carp Crew", RichDescription = "We fish for carp all year round on the northern lakes", Membership = MembershipState.Owner, Tags = new List<string> { "carp" } };
        var edit = await app.Open<GroupEditViewModel, GroupEditViewModel.Parameters>(new GroupEditViewModel.Parameters { Group = group });

        edit.GroupName = "Carp Crew North";
        await edit.DoneCommand.ExecuteAsync();

        Assert.Contains("Carp Crew North", app.Api.Get("/api/groups"));
        // The number returned by the PUT becomes the group's Version.
        Assert.Equal(3, group.Version);
    }

    [Fact]
    public void AnInviteeWhoDeclinesLeavesTheMemberCountAsItWas()
    {
        // All three messages start from the same group with count 5. The asserted 5, 6 and 4 hold
        // only if no message changes the count of the group passed in.
        var group = new Group { Id = "g2", MembersCount = 5 };

        // An invitee who declines changes nothing, an invitee who joins adds one, and a member who
        // leaves removes one.
        Assert.Equal(5, new MembershipChangedMessage(this, group, MembershipState.Invited, MembershipState.NonMember, new GroupMember()).Group.MembersCount);
        Assert.Equal(6, new MembershipChangedMessage(this, group, MembershipState.Invited, MembershipState.Member, new GroupMember()).Group.MembersCount);
        Assert.Equal(4, new MembershipChangedMessage(this, group, MembershipState.Member, MembershipState.NonMember, new GroupMember()).Group.MembersCount);
    }

    [Fact(Timeout = 60000)]
    public async Task APageOpenedByItsIdListsItsOwnFollowers()
    {
        using var app = RunningApp.Start("""
            { "/api/pages/p1": { "id": "p1", "name": "Lakeside Tackle", "membership": 1 }, "/api/pages/p1/followers": [ { "id": "a2", "fullName": "Ann Reel" } ] }
            """);
        await app.SignInAsync();

        // Only the id is given, so the page loads its details from /api/pages/p1.
        var details = await app.Open<FAPageDetailsViewModel, FAPageDetailsViewModel.Parameters>(new FAPageDetailsViewModel.Parameters { Id = "p1" });
        // The followers command is run only once the model has fully loaded.
        await app.Until(() => details.IsModelFullyLoaded);
        details.ShowFollowersCommand.Execute();

        // First any followers request is awaited, then the request is checked to be for p1 and not
        // some other page.
        await app.Until(() => app.Api.Requests.Any(r => r.StartsWith("GET /api/pages/") && r.Contains("/followers")));
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /api/pages/p1/followers"));
    }

    [Fact(Timeout = 60000)]
    public async Task BusinessPagesAreListedAndShownWithHoursAndAdmins()
    {
        const string page = """{ "id": "p1", "name": "Lakeside Tackle", "membership": 4, "typeOfBusinessHours": 1 }""";
        using var app = RunningApp.Start($$"""
            {
              "/api/pages/mine": [ {{page}} ], "/api/pages/recommended": [], "/api/pages/p1": {{page}},
              "/api/pages/p1/admins": [ { "id": "a2", "fullName": "Ann Reel" } ]
            }
            """);
        await app.SignInAsync();

        var pages = await app.Open<FAPagesViewModel>();
        await app.Until(() => Titles(pages.Items).Contains("Lakeside Tackle"));
        // The first data row is the seeded page, whose details open on a new screen.
        await pages.ItemSelectedCommand.ExecuteAsync(pages.Items.OfType<FAListDataItem>().First());
        var details = Assert.IsType<FAPageDetailsViewModel>(app.Screen);
        // The About tab is found by its view model type rather than by index.
        var about = (FAPageDetailAboutViewModel)details.Pages.First(p => p.ViewModelType == typeof(FAPageDetailAboutViewModel)).ViewModel;
        // OpenHours is filled asynchronously, so it is polled until set before the seeded hours
        // type is checked.
        await app.Until(() => about.OpenHours != null);
        Assert.Equal("Always Open", about.OpenHours);

        // A locally built owner's page is used for the hours and admins screens.
        var model = new FAPage { Id = "p1", Membership = MembershipState.Owner, Owner = new FAPageAdminMember { Id = "u1" }, TypeOfBusinessHours = TypeOfBusinessHours.AlwaysOpen };
        var hours = await app.Open<FAPageBusinessHoursViewModel, FAPageBusinessHoursViewModel.Parameters>(new FAPageBusinessHoursViewModel.Parameters { FAPage = model });
        // Switching to custom hours must create CustomBusinessHours on the model that was passed
        // in.
        hours.TypeOfBusinessHours = TypeOfBusinessHours.CustomHours;
        Assert.NotNull(model.CustomBusinessHours);

        // The admins screen lists the seeded /admins route.
        var admins = await app.Open<FAPageMembersViewModel, FAPageMembersViewModel.Parameters>(new FAPageMembersViewModel.Parameters { FAPage = model });
        await app.Until(() => Titles(admins.Items).Contains("Ann Reel"));
    }

    [Fact(Timeout = 60000)]
    public async Task ABusinessPageIsStartedWithItsDetails()
    {
        using var app = RunningApp.Start("""{ "/api/pages/mine": [], "/api/pages/recommended": [] }""");
        // A verified sign-in lets page creation start without the verification screen.
        await app.SignInAsync(verified: true);

        var pages = await app.Open<FAPagesViewModel>();
        await pages.CreatePageCommand.ExecuteAsync();
        var start = Assert.IsType<FAPageCreateGetStartedViewModel>(app.Screen);
        await start.GetStartedCommand.ExecuteAsync();
        var create = Assert.IsType<FAPageCreateDetailsViewModel>(app.Screen);
        create.Name = "Lakeside Tackle";
        create.RichDescription = "Bait, rods and reels by the lake since 1998";
        // Name and description alone do not allow moving on; a location is also required.
        Assert.False(create.CanExecuteNext());
        // Point is fully qualified here; later code names it through the Common using.
        create.Location = new RenvaRex.Core.Models.Common.Point { Latitude = 45.1, Longitude = -93.2 };
        await create.NextCommand.ExecuteAsync();
        Assert.IsType<FAPageTypeOfPageViewModel>(app.Screen);
    }

    [Fact(Timeout = 60000)]
    public async Task ABusinessPageIsCreatedAtItsPhotoStepWithItsServiceAndPhoto()
    {
        // The POST creating the page answers with the new id "p9".
        using var app = RunningApp.Start("""{ "/api/pages/mine": [], "/api/pages/recommended": [], "POST /api/pages": "p9" }""");
        await app.SignInAsync(verified: true);
        var pages = await app.Open<FAPagesViewModel>();
        await pages.CreatePageCommand.ExecuteAsync();
        await ((FAPageCreateGetStartedViewModel)app.Screen).GetStartedCommand.ExecuteAsync();
        var create = (FAPageCreateDetailsViewModel)app.Screen;
        create.Name = "Lakeside Tackle";
        create.RichDescription = "Bait, rods and reels by the lake since 1998";
        create.Location = new Point { Latitude = 45.1, Longitude = -93.2 };
        await create.NextCommand.ExecuteAsync();
        await ((FAPageTypeOfPageViewModel)app.Screen).NextCommand.ExecuteAsync();
        var services = (FAPageCategoriesViewModel)app.Screen;
        // The service is picked by its row title, the category text later expected in the posted
        // body.
        services.ItemSelectedCommand.Execute(services.Items.OfType<FAListDataItem>().First(i => i.Title == "Retail - Fishing"));
        await services.NextCommand.ExecuteAsync();
        var photos = (FAPageCreatePhotoUploadViewModel)app.Screen;
        // A unique temp file name keeps parallel or repeated runs from sharing a file.
        var file = Path.Combine(Path.GetTempPath(), $"renvarex-{Guid.NewGuid():N}.jpg");
        // The four bytes are the JPEG start-of-image and end-of-image markers.
        File.WriteAllBytes(file, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
        var photo = new RenvaRex.Core.Models.Imaging.Media { Id = "m1", Type = RenvaRex.Core.Enums.MediaTypes.Photo, LocalImageItem = new RenvaRex.Core.Models.Imaging.LocalMedia { IdOrPath = "file://" + file, MimeType = "image/jpeg" } };
        photos.ProfilePhotoEditViewModelComponent.ProfilePhoto = photo;

        // The photo step reads the page's own photo, which the component writes only on upload, so it asks; "No thanks" goes on.
        // The details that open after load the page by its id, which this stand-in does not serve: its alert is dismissed.
        var answered = Dialog.LastShown;
        // dialogs counts the dialogs answered so far. The first gets button -2 (negative), and
        // every later one gets -1 (positive).
        var dialogs = 0;
        FAPageDetailsViewModel details = null;
        var creating = photos.CreateCommand.ExecuteAsync();
        while (!creating.IsCompleted)
        {
            // A dialog is handled only when it is showing and differs from the one last recorded,
            // so no dialog is clicked twice.
            if (Dialog.LastShown is AlertDialog { IsShowing: true } dialog && dialog != answered)
            {
                // The details' alert may come before its screen has been shown: the screen is found first.
                for (var i = 0; dialogs > 0 && i < 500 && (details ??= app.Screen as FAPageDetailsViewModel) == null; i++)
                    await Task.Delay(10);
                dialog.Click(dialogs++ == 0 ? -2 : -1);
            }
            // The dialog is recorded on every pass, whether or not it was clicked.
            answered = Dialog.LastShown;
            await Task.Delay(10);
        }

        // The body posted to /api/pages carries both the name and the chosen service.
        var posted = app.Api.Get("/api/pages");
        Assert.Contains("Lakeside Tackle", posted);
        Assert.Contains("Retail - Fishing", posted);
        // The photo is put on the page once it has gone to the upload queue.
        Assert.Same(photo, details.ProfileImage);
        // The temp file written above is removed once the asserts have passed.
        File.Delete(file);
    }

    [Fact(Timeout = 60000)]
    public async Task AnAdminStaffPicksAPostOnceAFeedIsChosen()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();

        var admin = await app.Open<AdminViewModel, AdminViewModel.Parameters>(new AdminViewModel.Parameters
        {
            Entity = new RenvaRex.Core.Models.Catches.CatchSummaryModel { Id = "c1" },
            Action = AdminAction.StaffPick
        });
        // Submitting before a feed is chosen shows an alert mentioning "required". Confirm clicks
        // it, and no admin request is sent.
        await Confirm(() => admin.SubmitCommand.ExecuteAsync());
        Assert.Contains("required", ((AlertDialog)Dialog.LastShown).Message);
        Assert.DoesNotContain(app.Api.Requests, r => r.Contains("/api/admin/"));

        // The feed as the picker sets it.
        ((AdminSelectItemViewModel)admin.AdminViewModelComponent.Items[1]).Value = 1;
        // With a feed set, the submit needs no confirmation and posts the staff pick.
        await admin.SubmitCommand.ExecuteAsync();
        Assert.Contains("POST /api/admin/posts/c1/staffpick?feed=1", app.Api.Requests);
    }

    [Fact(Timeout = 60000)]
    public async Task MentionSuggestionsOfAPageDescriptionComeFromTheSearch()
    {
        using var app = RunningApp.Start("""
            { "/api/pages/mine": [], "/api/pages/recommended": [], "/api/suggestions/search": [ { "type": 3, "id": "a2", "name": "Ann Reel", "handle": "annreel" } ] }
            """);
        await app.SignInAsync(verified: true);
        var pages = await app.Open<FAPagesViewModel>();
        await pages.CreatePageCommand.ExecuteAsync();
        await ((FAPageCreateGetStartedViewModel)app.Screen).GetStartedCommand.ExecuteAsync();
        // The details screen's suggestions component backs the mention search in the description.
        var suggestions = ((FAPageCreateDetailsViewModel)app.Screen).SuggestionsViewModelComponent;

        // The search runs asynchronously, so the matching user row is polled for.
        suggestions.SearchCommand.Execute("ann");
        await app.Until(() => suggestions.Suggestions.OfType<UserSuggestionListItem>().Any(s => s.Id == "a2"));
        var angler = suggestions.Suggestions.OfType<UserSuggestionListItem>().Single(s => s.Id == "a2");
        // Name is compared through ToString.
        Assert.Equal("Ann Reel", angler.Name.ToString());
        // The request carries the typed text as its searchText query.
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /api/suggestions/search?searchText=ann"));
    }
}
