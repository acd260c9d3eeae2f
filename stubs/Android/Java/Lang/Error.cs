// Stand-in for Mono.Android (no Android workload here): Java.Lang.Error.
using Android.Runtime;

namespace Java.Lang;

public class Error : Throwable
{
    public Error()
    {
    }

    public Error(string message)
        : base(message)
    {
    }

    public Error(IntPtr handle, JniHandleOwnership transfer)
        : base(handle, transfer)
    {
    }
}
