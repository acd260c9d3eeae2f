// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.App.ActivityCompat; no permission dialog is ever shown here, so no rationale is due and a request is answered at once, through the activity's OnRequestPermissionsResult, with the permissions as they stand (Context.CheckSelfPermission).
using Android.App;

namespace AndroidX.Core.App;

public class ActivityCompat : AndroidX.Core.Content.ContextCompat
{
    public static bool ShouldShowRequestPermissionRationale(global::Android.App.Activity activity, string permission) => false;

    public static void RequestPermissions(global::Android.App.Activity activity, string[] permissions, int requestCode)
    {
        activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(activity.CheckSelfPermission).ToArray());
    }
}
