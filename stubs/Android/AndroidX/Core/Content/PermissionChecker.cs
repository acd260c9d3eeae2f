// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.Content.PermissionChecker, which answers as the context does.
using Android.Content;

namespace AndroidX.Core.Content;

public sealed class PermissionChecker : Java.Lang.Object
{
    public const int PermissionGranted = 0;
    public const int PermissionDenied = -1;

    public static int CheckSelfPermission(Context context, string permission) => (int)context.CheckSelfPermission(permission);
}
