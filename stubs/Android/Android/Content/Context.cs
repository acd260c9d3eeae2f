// Stand-in for Mono.Android (no Android workload here): Android.Content.Context.

namespace Android.Content;

public abstract class Context : Java.Lang.Object
{
}
