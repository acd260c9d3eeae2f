// Stand-in for Mono.Android (no Android workload here): Android.Runtime.JavaDictionary<K, V>, a java.util.Map seen from .NET; there is no Java VM, so no map comes back.
namespace Android.Runtime;

public class JavaDictionary<K, V>
{
    public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;

    public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary) => IntPtr.Zero;
}
