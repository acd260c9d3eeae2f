// Stand-in for Mono.Android (no Android workload here): Android.OS.IBinder, a handle to a remote object (here: a window token).
using Android.Runtime;

namespace Android.OS;

public interface IBinder : IJavaObject
{
}
