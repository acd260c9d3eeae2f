/*
 * Maps the MAUI permission types used by shared code onto Android manifest permissions, checks
 * them against the application context, and asks for them through the top activity. Check and
 * request both go through AndroidPermissionsFor and Status, so each permission type resolves the
 * same way on either path. A request stores a completion under a new request code in a static
 * table before the system dialog opens. The activity must forward its result to the static
 * OnRequestPermissionsResult, which removes that entry and wakes the waiting request; the request
 * then reads the status again rather than using the grant array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Permissions;
using Microsoft.Maui.ApplicationModel;
using MvvmCross.Platforms.Android;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// Runtime permissions through the Android API. Each permission type stands for the Android
    /// permissions it needs on this Android version (none for storage access that newer versions no
    /// longer ask for, which reads as granted); it is granted when all of them are. A request goes to
    /// the activity on top, which hands the answer to OnRequestPermissionsResult; without an activity
    /// nothing is asked and the current status is returned.
    /// </summary>
    public class DevicePermissionsService : IDevicePermissionsService
    {
        /// <summary>
        /// Static because the activity's callback is static. It is keyed by request code, each
        /// entry is removed by the first result for its code, and all access locks the dictionary
        /// itself.
        /// </summary>
        private static readonly Dictionary<int, TaskCompletionSource<bool>> _pendingRequests = new Dictionary<int, TaskCompletionSource<bool>>();
        /// <summary>
        /// Incremented before use, so the first request code is 7101 and each later request gets a
        /// new one.
        /// </summary>
        private static int _lastRequestCode = 7100;

        private readonly IMvxAndroidCurrentTopActivity _topActivity;

        public DevicePermissionsService(IMvxAndroidCurrentTopActivity topActivity)
        {
            _topActivity = topActivity;
        }

        /// <summary>
        /// To be called by the activity's OnRequestPermissionsResult, so a pending request learns
        /// the answer.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            TaskCompletionSource<bool> pending;
            lock (_pendingRequests)
            {
                // A code with no pending request, or one already answered, is ignored.
                if (!_pendingRequests.Remove(requestCode, out pending))
                {
                    return;
                }
            }

            // Completes with true whatever the user chose; grantResults is not read, because
            // RequestAsync checks every permission again after it wakes.
            pending.TrySetResult(true);
        }

        public Task<bool> ShouldShowRequestPermissionRationaleAsync<TPermission>()
            where TPermission : BasePermission, new()
        {
            var activity = _topActivity?.Activity;
            // With no activity the answer is false. Otherwise it is true if any mapped permission
            // needs a rationale, and an empty mapping gives false.
            var rationale = activity != null
                && AndroidPermissionsFor(typeof(TPermission)).Any(p => ActivityCompat.ShouldShowRequestPermissionRationale(activity, p));
            return Task.FromResult(rationale);
        }

        public Task<PermissionStatus> CheckStatusAsync<TPermission>()
            where TPermission : BasePermission, new()
        {
            return Task.FromResult(Status(AndroidPermissionsFor(typeof(TPermission))));
        }

        public Task<PermissionStatus> RequestAsync<TPermission>()
            where TPermission : BasePermission, new()
        {
            return RequestAsync(AndroidPermissionsFor(typeof(TPermission)));
        }

        /// <summary>
        /// The permissions to read the device's photos and videos (images and videos from Android
        /// 13, storage before).
        /// </summary>
        public Task<PermissionStatus> EnsurePlatformMediaPermissions(bool canRequest)
        {
            var permissions = Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu
                ? new[] { Manifest.Permission.ReadMediaImages, Manifest.Permission.ReadMediaVideo }
                : new[] { Manifest.Permission.ReadExternalStorage };
            return canRequest ? RequestAsync(permissions) : Task.FromResult(Status(permissions));
        }

        public void OpenAppSettings()
        {
            var context = Android.App.Application.Context;
            var intent = new Intent(Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + context.PackageName));
            intent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(intent);
        }

        private async Task<PermissionStatus> RequestAsync(string[] permissions)
        {
            var status = Status(permissions);
            var activity = _topActivity?.Activity;
            // If everything is already granted (an empty list counts as granted) or there is no
            // activity to ask from, the current status is returned without a prompt.
            if (status == PermissionStatus.Granted || activity == null)
            {
                return status;
            }

            // Continuations run asynchronously, so the awaiting code does not run inline inside
            // OnRequestPermissionsResult on the UI thread.
            var answered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var requestCode = Interlocked.Increment(ref _lastRequestCode);
            lock (_pendingRequests)
            {
                // Registered before the request is sent, so an answer cannot arrive for a code
                // that is not yet in the table.
                _pendingRequests[requestCode] = answered;
            }

            activity.RunOnUiThread(() => ActivityCompat.RequestPermissions(activity, permissions, requestCode));
            // Only OnRequestPermissionsResult with this request code completes this wait.
            await answered.Task.ConfigureAwait(false);
            // Reading the status again means a partial grant, such as coarse location granted but
            // fine denied, comes back as Denied.
            return Status(permissions);
        }

        private static PermissionStatus Status(string[] permissions)
        {
            var context = Android.App.Application.Context;
            // Granted only when every listed permission is granted. For example, ReadMediaImages
            // granted but ReadMediaVideo denied gives Denied.
            return permissions.All(p => ContextCompat.CheckSelfPermission(context, p) == Permission.Granted)
                ? PermissionStatus.Granted
                : PermissionStatus.Denied;
        }

        /// <summary>
        /// Empty (granted) for a permission type this version of Android does not ask for.
        /// </summary>
        private static string[] AndroidPermissionsFor(Type permissionType)
        {
            // StorageWrite maps to nothing above Android 9 (P). MediaLocationPermission is the
            // reverse and is needed only from Android 10 (Q).
            var sdk = Build.VERSION.SdkInt;
            if (permissionType == typeof(LocationWhenInUse))
                return new[] { Manifest.Permission.AccessCoarseLocation, Manifest.Permission.AccessFineLocation };
            if (permissionType == typeof(Camera))
                return new[] { Manifest.Permission.Camera };
            if (permissionType == typeof(ContactsRead))
                return new[] { Manifest.Permission.ReadContacts };
            if (permissionType == typeof(Photos))
                return sdk >= BuildVersionCodes.Tiramisu ? new[] { Manifest.Permission.ReadMediaImages } : new[] { Manifest.Permission.ReadExternalStorage };
            if (permissionType == typeof(StorageRead))
                return sdk >= BuildVersionCodes.Tiramisu ? Array.Empty<string>() : new[] { Manifest.Permission.ReadExternalStorage };
            if (permissionType == typeof(StorageWrite))
                return sdk > BuildVersionCodes.P ? Array.Empty<string>() : new[] { Manifest.Permission.WriteExternalStorage };
            if (permissionType == typeof(MediaLocationPermission))
                return sdk >= BuildVersionCodes.Q ? new[] { Manifest.Permission.AccessMediaLocation } : Array.Empty<string>();

            // Any unmapped permission type throws here, whether it is being checked or requested.
            throw new NotSupportedException($"The permission {permissionType.Name} is not mapped to Android permissions");
        }
    }
}
