// Stand-in for Mono.Android (no Android workload here): Android.Runtime.JValue, one argument of an old-style JNIEnv call.
namespace Android.Runtime;

public struct JValue
{
    readonly long _value;

    public JValue(long value) => _value = value;
    public JValue(IntPtr value) => _value = value.ToInt64();
}
