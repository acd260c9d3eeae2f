using RenvaRex.Core.ViewModels.Home;

namespace RenvaRex.Tests;

/// <summary>The platform's preferences keep the signed-in session for the start's choice of first screen.</summary>
public class SessionTests
{
    [Fact]
    public async Task Signed_in_session_survives_a_restart_and_opens_home()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();

        app.Restart();

        Assert.IsType<HomeViewModel>(app.Screen);
    }
}
