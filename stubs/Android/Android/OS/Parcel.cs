// Stand-in for Mono.Android (no Android workload here): Android.OS.Parcel.

namespace Android.OS;

public sealed class Parcel : Java.Lang.Object
{
}
