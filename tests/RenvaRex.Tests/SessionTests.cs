/*
 * Covers session persistence and startup routing on the program started by RunningApp. A restart
 * keeps the sign-in and installation id, a fresh data folder brings the region prompt, and a
 * canceled token refresh leaves the stored token alone.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.FishingRegion;
using RenvaRex.Core.ViewModels.Home;

namespace RenvaRex.Tests;

/// <summary>The session: kept by the platform's preferences across a restart, and started with the program.</summary>
public class SessionTests
{
    [Fact]
    public async Task Signed_in_session_and_installation_id_survive_a_restart_and_open_home()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();
        var clientId = System.Web.HttpUtility.ParseQueryString(app.Api.Get("/api/token"))["client_id"];
        Assert.False(string.IsNullOrEmpty(clientId));

        app.Restart();

        Assert.IsType<HomeViewModel>(app.Screen);
        Assert.Equal(clientId, app.Resolve<IPreferences>().DeviceInstallationId);
    }

    [Fact]
    public async Task New_session_on_a_device_without_a_fishing_region_asks_for_one()
    {
        // Passing a data folder makes RunningApp skip presetting the fishing region, so the device
        // has none.
        using var app = RunningApp.Start(dataDirectory: Directory.CreateTempSubdirectory("renvarex-").FullName);
        await app.SignInAsync();

        // Polls every 50 ms for up to 5 seconds; the assert then reports the screen actually
        // shown.
        for (var waited = 0; waited < 5000 && app.Screen is not SetRegionHomeViewModel; waited += 50)
            await Task.Delay(50);

        Assert.IsType<SetRegionHomeViewModel>(app.Screen);
    }

    [Fact]
    public async Task Canceled_token_renewal_keeps_the_sign_in()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();
        var preferences = app.Resolve<IPreferences>();
        var token = preferences.AccessToken;
        using var canceled = new CancellationTokenSource();
        canceled.Cancel();

        // The token is already canceled, so the refresh must fail as RefreshTokenException.
        await Assert.ThrowsAsync<RefreshTokenException>(() => app.Resolve<ITokenService>().RefreshTokenRequest(token, canceled.Token));

        // The failed refresh must neither clear the stored token nor leave the home screen.
        Assert.Equal(token, preferences.AccessToken);
        Assert.IsType<HomeViewModel>(app.Screen);
    }
}
