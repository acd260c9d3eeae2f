using Android.Content;
using RenvaRex.Core.ViewModels.CatchStats;
using RenvaRex.Droid.PushNotifications.BroadcastReceivers;

namespace RenvaRex.Tests;

public class PushNotificationTests
{
    [Fact]
    public async Task Opening_a_notification_reaches_the_core_handler_which_opens_the_screen_it_names()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();
        var intent = new Intent(Android.App.Application.Context, typeof(ActionNotificationReceiver))
            .PutExtra("view", "CatchStats")
            .PutExtra("notificationId", 7);

        new ActionNotificationReceiver().OnReceive(Android.App.Application.Context, intent);

        for (var waited = 0; waited < 3000 && app.Screen is not CatchStatsViewModel; waited += 50)
            await Task.Delay(50);
        Assert.IsType<CatchStatsViewModel>(app.Screen);
    }
}
