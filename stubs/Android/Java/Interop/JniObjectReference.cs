// Stand-in for Mono.Android (no Android workload here): Java.Interop.JniObjectReference, a JNI reference as a plain handle.
namespace Java.Interop;

public struct JniObjectReference
{
    static long _lastFakeHandle;

    public JniObjectReference(IntPtr handle)
    {
        Handle = handle;
    }

    public IntPtr Handle { get; }

    /// <summary>A new non-zero handle for a Java object "created" here (there is no VM).</summary>
    internal static JniObjectReference NewFake() => new JniObjectReference(new IntPtr(Interlocked.Increment(ref _lastFakeHandle)));
}
