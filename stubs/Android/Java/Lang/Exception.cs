// Stand-in for Mono.Android (no Android workload here): Java.Lang.Exception.
using Android.Runtime;

namespace Java.Lang;

public class Exception : Throwable
{
    public Exception()
    {
    }

    public Exception(string message)
        : base(message)
    {
    }

    public Exception(IntPtr handle, JniHandleOwnership transfer)
        : base(handle, transfer)
    {
    }
}
