using Android.App;
using Android.Content;
using MvvmCross.Commands;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Waypoints;

namespace RenvaRex.Tests.Jobs;

public class WaypointFileTests
{
    /// <summary>
    /// A .gpx file opened with the app is kept for the waypoints list's import, which a VIP account
    /// runs; a free account gets the upgrade prompt instead.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task A_waypoint_file_opened_with_the_app_reaches_the_import(bool vip)
    {
        using var app = RunningApp.Start(vip ? """{ "/api/anglers/u1/profile": { "id": "u1", "userName": "angler", "accountLevel": { "isVIP": true } } }""" : null);
        await app.SignInAsync();
        // Waits until the membership answer matches the case, so the import button check below
        // doesn't read it before it settles.
        await app.Until(() => app.Resolve<IMembershipLevelService>().IsEnabled(Feature.Waypoints) == vip);
        var file = Path.Combine(app.DataDirectory, "spots.gpx");
        File.WriteAllText(file, """<gpx><wpt lat="59.3" lon="18.1"><name>Rock</name></wpt></gpx>""");

        // The intent is sent before the list opens, so the file is already handed over when the
        // list's import button and command are used.
        ActivityHost.Start(Application.Context, new Intent(Intent.ActionView).SetDataAndType(Android.Net.Uri.Parse("file://" + file), "application/gpx+xml"), -1);
        var list = await app.Open<WaypointsListViewModel, WaypointsListViewModel.Parameters>(new()
        {
            CatchStatsStrategyBundle = new CatchStatsEntityStrategyBundle { DataEntityType = EntityType.Waypoint, ParentEntityType = EntityType.User, EntityId = "u1" },
        });
        var waypoints = list.WaypointsViewModelComponent;

        Assert.Equal(vip, waypoints.ShowImportButton);
        if (vip)
        {
            await waypoints.ImportCommand.ExecuteAsync();
            // The null-conditional covers polls made before any import request has arrived.
            await app.Until(() => app.Api.Get("/api/v1/waypoints/import")?.Contains("Rock") == true);
            return;
        }

        // The command is started but not awaited, because it stays pending on the upgrade dialog;
        // the dialog is answered with the positive button (-1), and only then is the command
        // awaited.
        var run = waypoints.ShowVipCommand.ExecuteAsync();
        await app.AnswerDialogAsync(-1, alert => alert.Message == Strings.PurchaseNotSupportedDescription);
        await run;
        // A free account must never reach the import endpoint.
        Assert.DoesNotContain(app.Api.Requests, r => r.Contains("waypoints/import"));
    }

    /// <summary>
    /// A file whose name has a space comes as Android hands it over, its path encoded ("my%20spots.gpx").
    /// </summary>
    [Fact]
    public async Task A_waypoint_file_whose_name_has_a_space_reaches_the_import()
    {
        using var app = RunningApp.Start("""{ "/api/anglers/u1/profile": { "id": "u1", "userName": "angler", "accountLevel": { "isVIP": true } } }""");
        await app.SignInAsync();
        await app.Until(() => app.Resolve<IMembershipLevelService>().IsEnabled(Feature.Waypoints));
        var file = Path.Combine(app.DataDirectory, "my spots.gpx");
        File.WriteAllText(file, """<gpx><wpt lat="59.3" lon="18.1"><name>Rock</name></wpt></gpx>""");

        ActivityHost.Start(Application.Context, new Intent(Intent.ActionView).SetDataAndType(Android.Net.Uri.Parse("file://" + file.Replace(" ", "%20")), "application/gpx+xml"), -1);
        var list = await app.Open<WaypointsListViewModel, WaypointsListViewModel.Parameters>(new()
        {
            CatchStatsStrategyBundle = new CatchStatsEntityStrategyBundle { DataEntityType = EntityType.Waypoint, ParentEntityType = EntityType.User, EntityId = "u1" },
        });

        await list.WaypointsViewModelComponent.ImportCommand.ExecuteAsync();
        await app.Until(() => app.Api.Get("/api/v1/waypoints/import")?.Contains("Rock") == true);
    }
}
