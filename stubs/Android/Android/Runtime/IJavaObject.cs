// Stand-in for Mono.Android (no Android workload here): Android.Runtime.IJavaObject, a managed object with a Java handle.
namespace Android.Runtime;

public interface IJavaObject : IDisposable
{
    IntPtr Handle { get; }
}
