using Android.Content;
using AndroidX.Core.App;
using Firebase.Messaging;
using RenvaRex.Core.ViewModels.CatchStats;
using RenvaRex.Core.ViewModels.FishSpecies;
using RenvaRex.Droid;

namespace RenvaRex.Tests;

public class PushNotificationTests
{
    /// <summary>
    /// A message sent through Firebase shows a notification; its tap opens the screen the message
    /// names. A tap on a notification that Firebase showed itself starts the app with the data.
    /// </summary>
    [Fact]
    public async Task A_remote_message_shows_a_notification_whose_tap_opens_the_screen_it_names()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();

        FirebaseMessaging.Deliver(new RemoteMessage(new Dictionary<string, string> { ["view"] = "CatchStats" }, "Your catch stats", "See this month"));
        NotificationManagerCompat.From(null).Posted.Values.Single(n => n.Title == "Your catch stats").ContentIntent.Send();
        await app.Until(() => app.Screen is CatchStatsViewModel);

        app.Restart(new Intent(Android.App.Application.Context, typeof(SplashScreen))
            .PutExtra("google.message_id", "m2").PutExtra("view", "FishSpecies"));
        await app.Until(() => app.Screen is FishSpeciesListViewModel);
    }
}
