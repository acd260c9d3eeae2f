/*
 * Reports and requests location access on Android. It combines three checks into one status:
 * Google Play Services availability, the system location switch, and the coarse and fine
 * permission grants. The constructor subscribes to provider-changed messages, and each message
 * raises StatusChanged in the background and logs any handler exception. Permission requests go
 * through the device permissions service and record the outcome as a marketing event. When the
 * system will no longer show the prompt, it opens app settings instead.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Gms.Common;
using RenvaRex.Core.Messages.Location;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Marketing;
using MvvmCross.Platforms.Android;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Android.Content.PM;
using AndroidX.Core.App;

namespace RenvaRex.Droid.Services.Locations
{
    public class NativeLocationAuthorizationService : INativeLocationAuthorizationService
    {
        private readonly IMvxAndroidCurrentTopActivity _currentActivity;
        private readonly IDevicePermissionsService _devicePermissionsService;
        private readonly IFAMvxMessenger _messenger;
        private readonly IMarketingTracker _marketingTracker;

        /// <summary>
        /// The token is stored in a field so the messenger subscription stays referenced for the
        /// life of the service.
        /// </summary>
        private MvxSubscriptionToken _providerChangedToken;

        public event Func<Task> StatusChanged;

        public bool IsAuthorized
        {
            // Both the coarse and fine grants are required; coarse alone counts as not authorized.
            get { return HasPermission(Manifest.Permission.AccessCoarseLocation) && HasPermission(Manifest.Permission.AccessFineLocation); }
        }

        public bool IsServicesEnabled
        {
            get
            {
                // Android P and later ask the location manager directly. KitKat through Oreo read
                // the location mode setting. Older versions count any non-empty allowed-providers
                // string as enabled.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
                {
                    var locationManager = (LocationManager)global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.LocationService);
                    return locationManager.IsLocationEnabled;
                }
                else if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                {
                    var mode = Settings.Secure.GetInt(global::Android.App.Application.Context.ContentResolver, Settings.Secure.LocationMode);
                    return mode != (int)SecurityLocationMode.Off;
                }
                else
                {
                    var locationProviders =
                        Settings.Secure.GetString(global::Android.App.Application.Context.ContentResolver, Settings.Secure.LocationProvidersAllowed);
                    return !String.IsNullOrEmpty(locationProviders);
                }
            }
        }

        public bool IsDenied { get { return false; } }

        public bool IsServicesAvailable
        {
            get { return GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(global::Android.App.Application.Context) == ConnectionResult.Success; }
        }

        /// <summary>
        /// Status below is Authorized only when all three checks pass. For example, granted
        /// permissions with the location switch off give Denied.
        /// </summary>
        public bool IsEnabledAndGranted { get { return IsServicesAvailable && IsServicesEnabled && IsAuthorized; } }

        public AuthorizationStatus Status
        {
            get
            {
                if (!IsEnabledAndGranted)
                    return AuthorizationStatus.Denied;
                else
                    return AuthorizationStatus.Authorized;
            }
        }

        public bool IsRequestMandatoryForPlatform => false;

        public NativeLocationAuthorizationService(IDevicePermissionsService devicePermissions, IFAMvxMessenger messenger, IMvxAndroidCurrentTopActivity currentActivity, IMarketingTracker marketingTracker)
        {
            _messenger = messenger;
            _devicePermissionsService = devicePermissions;
            _currentActivity = currentActivity;
            _marketingTracker = marketingTracker;

            _providerChangedToken = _messenger.Subscribe<ProviderChangedMessage>(HandleProviderChangedAction);
        }

        public async Task EnableLocationServicesAsync(Action beforeOpenAppSettings = null)
        {
            var activity = _currentActivity.Activity;
            // Read before the request. No rationale here means the permission was either never
            // asked for or set to not ask again.
            var firstTimeOrDontAskMeAgain = !ActivityCompat.ShouldShowRequestPermissionRationale(activity, Manifest.Permission.AccessFineLocation);
            var locationPermissionState = await _devicePermissionsService.RequestAsync<Permissions.LocationWhenInUse>();
            if (locationPermissionState == PermissionStatus.Denied)
            {
                _marketingTracker.TrackEvent("access_location", "location_type",  "dont allow");

                // Read again after a denial. A first-time denial turns the rationale on, so before
                // is false and after is true, and settings stay closed. Only false both times,
                // meaning the system suppressed the prompt, opens app settings.
                var existsDontAskMeAgain = !ActivityCompat.ShouldShowRequestPermissionRationale(activity, Manifest.Permission.AccessFineLocation);
                if (firstTimeOrDontAskMeAgain && existsDontAskMeAgain)
                {
                    beforeOpenAppSettings?.Invoke();
                    _devicePermissionsService.OpenAppSettings();
                }
            }
            else
            {
                _marketingTracker.TrackEvent("access_location", "location_type", "only while using app");
            }
        }

        public void OpenLocationSettings()
        {
            // NewTask is required because the activity is started from the application context
            // rather than from an activity.
            var intent = new Intent(Settings.ActionLocationSourceSettings);
            intent.AddFlags(ActivityFlags.NewTask);

            global::Android.App.Application.Context.StartActivity(intent);
        }

        private bool HasPermission(string name)
        {
            Context context = global::Android.App.Application.Context;

            // Returns false when there is no application context or its Java peer handle is gone.
            if (context == null || context.Handle == IntPtr.Zero)
                return false;

            // Apps targeting M or later use the runtime permission check. Older targets go through
            // PermissionChecker, whose result is compared as an int.
            if (context.ApplicationInfo.TargetSdkVersion >= Android.OS.BuildVersionCodes.M)
                return AndroidX.Core.Content.ContextCompat.CheckSelfPermission(context, name) == Permission.Granted;
            else
                return AndroidX.Core.Content.PermissionChecker.CheckSelfPermission(context, name) == (int)Permission.Granted;
        }

        private void HandleProviderChangedAction(ProviderChangedMessage obj)
        {
            // The handlers run without the messenger waiting for them.
            TriggerAuthorizationChanged().FireAndForget();
        }

        private async Task TriggerAuthorizationChanged()
        {
            try
            {
                // Every attached handler is invoked, but with several attached only the task
                // returned by the last one is awaited.
                if (StatusChanged != null)
                    await StatusChanged();
            }
            catch (Exception e)
            {
                // Handler exceptions are logged here instead of escaping the unobserved task.
                RenvaRex.Core.RenvaRexLogger.Instance.Exception(e);
            }
        }
    }
}
