// Stand-in for Mono.Android (no Android workload here): Android.Runtime.JavaList<T>; there is no Java VM, so no list comes back.
namespace Android.Runtime;

public class JavaList<T> : JavaList
{
    public static new IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;

    public static IntPtr ToLocalJniHandle(IList<T> items) => IntPtr.Zero;
}
