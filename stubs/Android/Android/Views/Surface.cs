// Stand-in for Mono.Android (no Android workload here): Android.Views.Surface.

namespace Android.Views;

public class Surface : Java.Lang.Object
{
}
