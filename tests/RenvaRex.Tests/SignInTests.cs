/*
 * Checks that signing in through the entry and sign-in screens opens home and posts to the token
 * endpoint.
 */
using RenvaRex.Core.ViewModels.Home;

namespace RenvaRex.Tests;

public class SignInTests
{
    [Fact]
    public async Task SigningInWithEmailAndPasswordOpensHome()
    {
        using var app = RunningApp.Start();

        var screen = await app.SignInAsync();

        Assert.IsType<HomeViewModel>(screen);
        Assert.Contains("POST /api/token", app.Api.Requests);
    }
}
