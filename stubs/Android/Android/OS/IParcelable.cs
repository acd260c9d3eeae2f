// Stand-in for Mono.Android (no Android workload here): Android.OS.IParcelable.
using Android.Runtime;

namespace Android.OS;

public interface IParcelable : IJavaObject
{
}
