using Android.Content;
using Android.Content.PM;
using Android.OS;
using MvvmCross;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using RenvaRex.Core.Utilities.DeepLinking;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Droid.PushNotifications;
using RenvaRex.Droid.Services;

namespace RenvaRex.Droid
{
    /// <summary>
    /// The launcher activity: makes sure the setup ran, then starts the app, which opens the first
    /// screen. Not kept in the back stack, and ignored by the session tracker. It takes the app's links
    /// (the link is the app start's hint; once the app runs it opens its screen over the current one),
    /// waypoint files opened with or shared to the app (kept for the waypoints' import) and taps on the
    /// notifications that Firebase shows (their data is an opened message).
    /// </summary>
    [Activity(MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataSchemes = new[] { DeepLinkingHintFactory.AppScheme })]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataSchemes = new[] { "https", "http" }, DataHosts = new[] { "renvarex.com", "*.renvarex.com", "renvarex.example", "*.renvarex.example" })]
    [IntentFilter(new[] { Intent.ActionView, Intent.ActionSend, Intent.ActionSendMultiple }, Categories = new[] { Intent.CategoryDefault },
        DataMimeTypes = new[] { "application/gpx+xml" })]
    public class SplashScreen : MvxSplashScreenActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (Intent?.Type != null)
            {
                ImportFilesManager.ImportFiles(Intent);
            }
        }

        protected override void RunAppStart(Bundle bundle)
        {
            if (Mvx.IoCProvider.Resolve<IMvxAppStart>().IsStarted)
            {
                var navigator = Mvx.IoCProvider.Resolve<IDeepLinkingNavigator>();
                if (Link != null && navigator.ShouldHandle(Link))
                {
                    navigator.Navigate(Link, true).FireAndForget();
                }

                Finish();
            }
            else
            {
                base.RunAppStart(bundle);
            }

            if (Intent?.GetStringExtra("google.message_id") != null)
            {
                Mvx.IoCProvider.Resolve<IPlatformPushNotificationsDroid>().OnMessageOpened(Intent.Extras);
            }
        }

        protected override object GetAppStartHint(object hint = null) => Link ?? hint;

        /// <summary>
        /// The link of a VIEW intent; a file comes with its MIME type.
        /// </summary>
        private string Link => Intent?.Action == Intent.ActionView && Intent.Type == null ? Intent.Data?.ToString() : null;
    }
}
