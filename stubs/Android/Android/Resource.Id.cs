// Stand-in for Mono.Android (no Android workload here): Android.Resource.Id.
namespace Android;

public sealed partial class Resource
{
    public sealed class Id : Java.Lang.Object
    {
        public const int Content = 16908290;
    }
}
