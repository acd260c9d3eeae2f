// Stand-in for Mono.Android (no Android workload here): Java.Lang.RuntimeException.
using Android.Runtime;

namespace Java.Lang;

public class RuntimeException : Exception
{
    public RuntimeException()
    {
    }

    public RuntimeException(string message)
        : base(message)
    {
    }

    public RuntimeException(IntPtr handle, JniHandleOwnership transfer)
        : base(handle, transfer)
    {
    }
}
