// Stand-in for Mono.Android (no Android workload here): Java.Lang.IRunnable.
using Android.Runtime;

namespace Java.Lang;

public interface IRunnable : IJavaObject
{
    void Run();
}
