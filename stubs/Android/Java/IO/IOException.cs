// Stand-in for Mono.Android (no Android workload here): Java.IO.IOException.
using Android.Runtime;

namespace Java.IO;

public class IOException : Java.Lang.Exception
{
    public IOException()
    {
    }

    public IOException(string message)
        : base(message)
    {
    }

    public IOException(IntPtr handle, JniHandleOwnership transfer)
        : base(handle, transfer)
    {
    }
}
