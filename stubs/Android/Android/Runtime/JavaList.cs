// Stand-in for Mono.Android (no Android workload here): Android.Runtime.JavaList, a java.util.List seen from .NET; there is no Java VM, so no list comes back.
using System.Collections;

namespace Android.Runtime;

public class JavaList
{
    public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;

    public static IntPtr ToLocalJniHandle(IList items) => IntPtr.Zero;
}
