// Stand-in for Mono.Android (no Android workload here): Android.Resource.Color.
namespace Android;

public sealed partial class Resource
{
    public sealed class Color : Java.Lang.Object
    {
        public const int Transparent = 17170445;
    }
}
