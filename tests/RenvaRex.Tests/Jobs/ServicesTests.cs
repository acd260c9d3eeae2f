/*
 * Exercises the app's API and platform services inside a RunningApp: signed-in calls with the
 * sign-in token, the refresh of a refused token, links arriving as Android intents, the link guard
 * during code entry and the token given to a one-shot timer's action. Seed keys can add a header
 * in brackets to tell requests apart by token, as the refresh test does with token-u1 and
 * token-u2, and a key can set $status, $headers and $body. WaitFor polls a condition where a test
 * has no task to await.
 */
using Android.App;
using Android.Content;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities.DeepLinking;
using RenvaRex.Core.ViewModels.AccountVerification;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.Entry;
using RenvaRex.Core.ViewModels.FishSpecies;

namespace RenvaRex.Tests.Jobs;

public class ServicesTests
{
    [Fact]
    public async Task Signed_in_services_load_data_with_the_sign_in_token()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();
        // The bracketed Authorization ties each answer to the token the sign-in stored, token-u1.
        app.Api.SeedJson("""
        {
          "/api/anglers/u7/followers [Authorization=Bearer token-u1]": { "$headers": { "X-Pagination-Token": "p2" }, "$body": [ { "id": "u9", "userName": "pike" } ] },
          "/api/v1/FishSpecies/s1 [Authorization=Bearer token-u1]": { "status": 0, "result": { "id": "s1", "name": "Northern pike" } }
        }
        """);

        // The followers call returns the list together with the next page token, read from the
        // X-Pagination-Token header: p2.
        var (followers, nextPage) = await app.Resolve<IAnglersService>().GetUserFollowerAnglersAsync("u7", 20, null, default);
        var species = await app.Resolve<IFishSpeciesService>().GetFishSpeciesProfileAsync("s1", default);

        Assert.Equal("pike", Assert.Single(followers).UserName);
        Assert.Equal("p2", nextPage);
        Assert.Equal("Northern pike", species.Name);
    }

    /// <summary>
    /// A 401 refreshes the token once and repeats the call with the new one; when the token
    /// endpoint refuses the refresh, the sign-in is cleared and the entry screen opens.
    /// </summary>
    [Theory]
    [InlineData(200)]
    [InlineData(400)]
    public async Task Refused_token_is_refreshed_once_or_ends_the_session(int refreshStatus)
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();
        // The $$ raw string keeps single braces as JSON and interpolates only double-braced
        // expressions, here the refresh status and the error value, null or invalid_grant.
        app.Api.SeedJson($$"""
        {
          "/api/anglers/u7/followers [Authorization=Bearer token-u1]": { "$status": 401, "$body": {} },
          "/api/anglers/u7/followers [Authorization=Bearer token-u2]": [ { "id": "u9", "userName": "pike" } ],
          "POST /api/token": { "$status": {{refreshStatus}}, "$body": { "accessToken": "token-u2", "refreshToken": "refresh-u2", "error": {{(refreshStatus == 200 ? "null" : "\"invalid_grant\"")}} } }
        }
        """);
        var anglers = app.Resolve<IAnglersService>();

        // With a 200 refresh the retried call carries token-u2 and gets the list, and the new
        // token is stored.
        if (refreshStatus == 200)
        {
            var (followers, _) = await anglers.GetUserFollowerAnglersAsync("u7", 20, null, default);
            Assert.Equal("pike", Assert.Single(followers).UserName);
            Assert.Equal("token-u2", app.Resolve<IPreferences>().AccessToken);
        }
        else
        {
            // With a 400 refresh the first 401 surfaces as ApiServiceException, and the session
            // ends asynchronously, hence the wait for the entry screen.
            var error = await Assert.ThrowsAsync<ApiServiceException>(() => anglers.GetUserFollowerAnglersAsync("u7", 20, null, default));
            Assert.Equal("401", error.ErrorCode);
            await WaitFor(() => app.Screen is EntryViewModel);
            Assert.True(string.IsNullOrEmpty(app.Resolve<IPreferences>().AccessToken));
        }
    }

    /// <summary>
    /// Links come as Android hands them over (a VIEW intent with the link): on a cold start over the
    /// first screen, and while the app runs; a link the app does not know leaves the screen as it is.
    /// </summary>
    [Fact]
    public async Task A_link_handed_to_the_signed_in_app_opens_the_screen_it_names()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();
        static Intent Link(string link) => new(Intent.ActionView, Android.Net.Uri.Parse(link));

        // Restarting with the intent plays a cold start from the link.
        app.Restart(Link("renvarex://fishspecies"));
        await app.Until(() => app.Screen is FishSpeciesListViewModel);

        app.Api.SeedJson("""
        {
          "/api/links/bigbass [Authorization=Bearer token-u1]": { "id": "u7", "entityType": "User" },
          "/api/anglers/u7/profile": { "id": "u7", "userName": "bigbass" }
        }
        """);
        // While the app runs, the web link is resolved through /api/links to user u7, whose
        // profile shows the user name with an @.
        ActivityHost.Start(Application.Context, Link("https://renvarex.com/l/bigbass"), -1);
        await app.Until(() => (app.Screen as AnglerProfileViewModel)?.UserName == "@bigbass");

        var profile = app.Screen;
        ActivityHost.Start(Application.Context, Link("renvarex://nowhere"), -1);
        Assert.Same(profile, app.Screen);
    }

    [Fact]
    public async Task Links_are_ignored_while_the_verification_code_is_being_entered()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();
        var navigator = app.Resolve<IDeepLinkingNavigator>();

        await app.Open<VerifyAccountCodeViewModel, VerifyAccountCodeViewModel.Parameters>(new VerifyAccountCodeViewModel.Parameters { PhoneNumber = "+15550100" });

        Assert.False(navigator.ShouldHandle("renvarex://map"));
    }

    /// <summary>
    /// The action of a one-shot timer gets a token that is not yet cancelled; stopping the timer
    /// later cancels it.
    /// </summary>
    [Fact]
    public async Task A_one_shot_timers_action_runs_with_a_live_token_that_a_later_stop_cancels()
    {
        using var app = RunningApp.Start();
        // A 20 ms one-shot timer; the completion source captures the token handed to its action.
        var timer = app.Resolve<ITimerFactory>().Create(TimeSpan.FromMilliseconds(20), TimerModes.OneShot);
        var received = new TaskCompletionSource<CancellationToken>();
        timer.ElapsedAction = token =>
        {
            received.TrySetResult(token);
            return Task.CompletedTask;
        };

        timer.Start();
        // WaitAsync bounds the wait at 5 seconds.
        var actionToken = await received.Task.WaitAsync(TimeSpan.FromSeconds(5));

        Assert.False(actionToken.IsCancellationRequested);
        // Stopping after the action has run still cancels the token the action got.
        timer.Stop();
        Assert.True(actionToken.IsCancellationRequested);
    }

    /// <summary>
    /// Polls up to 100 times at 50 ms, about 5 seconds, then asserts the condition once more so a
    /// timeout fails the test.
    /// </summary>
    private static async Task WaitFor(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
        {
            await Task.Delay(50);
        }

        Assert.True(condition());
    }
}
