// Stand-in for Mono.Android (no Android workload here): Java.Interop.IJavaPeerable, the managed peer of a Java object.
using Android.Runtime;

namespace Java.Interop;

/// <summary>Bindings read the peer's handle through this interface too, so it carries <see cref="IJavaObject.Handle"/>.</summary>
public interface IJavaPeerable : IJavaObject
{
}
