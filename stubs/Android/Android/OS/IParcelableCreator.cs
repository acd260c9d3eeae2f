// Stand-in for Mono.Android (no Android workload here): Android.OS.IParcelableCreator.
using Android.Runtime;

namespace Android.OS;

public interface IParcelableCreator : IJavaObject
{
}
