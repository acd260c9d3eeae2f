// Stand-in for Mono.Android (no Android workload here): Android.Resource, the platform's own resource ids (values as in android.R).
namespace Android;

public sealed partial class Resource : Java.Lang.Object
{
}
