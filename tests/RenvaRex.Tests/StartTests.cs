/*
 * Checks that the program, started without a signed-in user, opens the entry screen in login mode.
 */
using RenvaRex.Core.ViewModels.Entry;

namespace RenvaRex.Tests;

public class StartTests
{
    [Fact]
    public void NobodySignedInOpensTheEntryScreenInLoginMode()
    {
        using var app = RunningApp.Start();

        var entry = Assert.IsType<EntryViewModel>(app.Screen);
        Assert.Equal(EntryViewModel.Mode.Login, entry.EntryMode);
    }
}
