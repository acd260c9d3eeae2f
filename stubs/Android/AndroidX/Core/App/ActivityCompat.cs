// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.App.ActivityCompat; no rationale is due, and a request goes to the activity's prompt (Activity.RequestPermissions), answered at once.
using Android.App;

namespace AndroidX.Core.App;

public class ActivityCompat : AndroidX.Core.Content.ContextCompat
{
    public static bool ShouldShowRequestPermissionRationale(global::Android.App.Activity activity, string permission) => false;

    public static void RequestPermissions(global::Android.App.Activity activity, string[] permissions, int requestCode)
    {
        activity.RequestPermissions(permissions, requestCode);
    }
}
