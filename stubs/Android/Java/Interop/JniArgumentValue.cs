// Stand-in for Mono.Android (no Android workload here): Java.Interop.JniArgumentValue, one JNI call argument.
namespace Java.Interop;

public struct JniArgumentValue
{
    readonly long _value;

    public JniArgumentValue(bool value) => _value = value ? 1 : 0;
    public JniArgumentValue(int value) => _value = value;
    public JniArgumentValue(long value) => _value = value;
    public JniArgumentValue(float value) => _value = BitConverter.SingleToInt32Bits(value);
    public JniArgumentValue(double value) => _value = BitConverter.DoubleToInt64Bits(value);
    public JniArgumentValue(IntPtr value) => _value = value.ToInt64();
}
