/*
 * Each Get...Impl method checks CanUseApp once and then returns a closure over appId, or null. The
 * closure builds its intent only when it is called and resolves Context at that moment. Routing
 * and social shares go through StartForPackage, which pins the intent to the package in Packages.
 * E-mail and SMS go through a "sendto" intent that any matching app may take. Every start adds
 * NewTask, because Context can be the application context when no activity is on top. Sharing
 * restrictions are separate from usability: Instagram passes CanUseApp and gets a text share, but
 * the restriction filters it by media type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using MvvmCross.Platforms.Android;
using RenvaRex.Core.Models;
using RenvaRex.Core.Utilities.ExternalApps;
using RenvaRex.Core.Utilities.Sharing;

namespace RenvaRex.Droid.Utilities.ExternalApps
{
    /// <summary>
    /// External apps on Android: an app is usable when it is installed (e-mail and SMS when some
    /// app takes a "sendto" of their scheme). Routing and sharing go to the app's own package
    /// through intents started from the activity on top; an app that is not usable, or cannot
    /// route or share, gives a null action. Instagram takes only shares that hold an image.
    /// </summary>
    public class ExternalAppsService : IExternalAppsService
    {
        /// <summary>
        /// Ids missing from this map fail the default branch of CanUseApp. StartForPackage indexes
        /// the map directly, so it is only reached for ids listed here.
        /// </summary>
        private static readonly Dictionary<ExternalAppIds, string> Packages = new Dictionary<ExternalAppIds, string>
        {
            [ExternalAppIds.GoogleMaps] = "com.google.android.apps.maps",
            [ExternalAppIds.Waze] = "com.waze",
            [ExternalAppIds.TomTom] = "com.tomtom.gplay.navapp",
            [ExternalAppIds.Twitter] = "com.twitter.android",
            [ExternalAppIds.Instagram] = "com.instagram.android",
            [ExternalAppIds.WhatsApp] = "com.whatsapp",
            [ExternalAppIds.Facebook] = "com.facebook.katana",
        };

        private readonly IMvxAndroidCurrentTopActivity _topActivity;

        public ExternalAppsService(IMvxAndroidCurrentTopActivity topActivity)
        {
            _topActivity = topActivity;
        }

        /// <summary>
        /// With no top activity, the application context is used.
        /// </summary>
        private Context Context => (Context)_topActivity?.Activity ?? Android.App.Application.Context;

        /// <summary>
        /// OpenApp checks nothing first; it hands any URL to whatever app the system picks.
        /// </summary>
        public void OpenApp(string url)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            intent.AddFlags(ActivityFlags.NewTask);
            Context.StartActivity(intent);
        }

        public bool CanUseApp(ExternalAppIds appId)
        {
            switch (appId)
            {
                case ExternalAppIds.Email:
                    // A bare "mailto:" (or "smsto:" below) asks whether any app takes that scheme
                    // at all.
                    return new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:")).ResolveActivity(Context.PackageManager) != null;
                case ExternalAppIds.SMS:
                    return new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("smsto:")).ResolveActivity(Context.PackageManager) != null;
                default:
                    // The launch intent is null when the package is not installed or has nothing
                    // to launch.
                    return Packages.TryGetValue(appId, out var package) && Context.PackageManager.GetLaunchIntentForPackage(package) != null;
            }
        }

        public Action<Coordinate> GetOpenForRoutingImpl(ExternalAppIds appId)
        {
            if (!CanUseApp(appId))
            {
                return null;
            }

            switch (appId)
            {
                case ExternalAppIds.GoogleMaps:
                    // For example, 52.5, 13.4 gives "google.navigation:q=52.5,13.4".
                    return destination => StartForPackage(appId, new Intent(Intent.ActionView, Android.Net.Uri.Parse($"google.navigation:q={Format(destination)}")));
                case ExternalAppIds.Waze:
                    // The https link is sent to Waze's package, not to a browser; navigate=yes
                    // asks Waze to start the route.
                    return destination => StartForPackage(appId, new Intent(Intent.ActionView, Android.Net.Uri.Parse($"https://waze.com/ul?ll={Format(destination)}&navigate=yes")));
                case ExternalAppIds.TomTom:
                    // The geo URI carries the point twice: once as the position and once as the
                    // query.
                    return destination => StartForPackage(appId, new Intent(Intent.ActionView, Android.Net.Uri.Parse($"geo:{Format(destination)}?q={Format(destination)}")));
                default:
                    return null;
            }
        }

        public Action<IShareMessage> GetOpenForSharingImpl(ExternalAppIds appId)
        {
            if (!CanUseApp(appId))
            {
                return null;
            }

            switch (appId)
            {
                // Apps that can only route, such as Google Maps, fall through to default and get
                // no sharing action.
                case ExternalAppIds.Email:
                    return message => Start(SendTo("mailto:", message));
                case ExternalAppIds.SMS:
                    return message => Start(SendTo("smsto:", message));
                case ExternalAppIds.Twitter:
                case ExternalAppIds.Instagram:
                case ExternalAppIds.WhatsApp:
                case ExternalAppIds.Facebook:
                    return message =>
                    {
                        // The intent is always text/plain, even for Instagram; nothing is
                        // attached.
                        var intent = new Intent(Intent.ActionSend).SetType("text/plain");
                        intent.PutExtra(Intent.ExtraSubject, message.Title);
                        intent.PutExtra(Intent.ExtraText, Text(message));
                        StartForPackage(appId, intent);
                    };
                default:
                    return null;
            }
        }

        public Func<IList<SharingMediaTypes>, bool> GetSharingRestrictionImpl(ExternalAppIds appId)
        {
            if (appId == ExternalAppIds.Instagram)
            {
                // A null list, or one without Image, rules Instagram out.
                return mediaTypes => mediaTypes != null && mediaTypes.Contains(SharingMediaTypes.Image);
            }

            // Every other app accepts any media list, null included.
            return mediaTypes => true;
        }

        private static Intent SendTo(string scheme, IShareMessage message)
        {
            var intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse(scheme));
            intent.PutExtra(Intent.ExtraSubject, message.Title);
            intent.PutExtra(Intent.ExtraText, Text(message));
            return intent;
        }

        private static string Text(IShareMessage message)
        {
            // Empty parts are dropped: a message "Look" with no URL gives "Look", both give
            // "Look\n" followed by the URL, and neither gives "".
            return string.Join("\n", new[] { message.Message, message.Url }.Where(part => !string.IsNullOrEmpty(part)));
        }

        private static string Format(Coordinate destination)
        {
            // The invariant culture keeps the decimal point, so the result is "52.5,13.4" and not
            // "52,5,13,4" under a comma-decimal culture.
            return string.Format(CultureInfo.InvariantCulture, "{0},{1}", destination.Latitude, destination.Longitude);
        }

        private void StartForPackage(ExternalAppIds appId, Intent intent)
        {
            // SetPackage restricts the intent to that one app, so no chooser appears.
            intent.SetPackage(Packages[appId]);
            Start(intent);
        }

        private void Start(Intent intent)
        {
            // NewTask is required when Context is not an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            Context.StartActivity(intent);
        }
    }
}
