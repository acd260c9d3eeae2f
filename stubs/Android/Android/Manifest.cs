// Stand-in for Mono.Android (no Android workload here): Android.Manifest, the platform permission names.
namespace Android;

public sealed partial class Manifest : Java.Lang.Object
{
}
