using Android.Content.PM;
using MvvmCross.Platforms.Android.Views;

namespace RenvaRex.Droid
{
    /// <summary>
    /// The launcher activity: makes sure the setup ran, then starts the app, which opens the first
    /// screen. Not kept in the back stack, and ignored by the session tracker.
    /// </summary>
    [Activity(MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen : MvxSplashScreenActivity
    {
    }
}
