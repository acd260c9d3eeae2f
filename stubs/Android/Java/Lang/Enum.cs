// Stand-in for Mono.Android (no Android workload here): Java.Lang.Enum, base of bound Java enums.
using Android.Runtime;

namespace Java.Lang;

public abstract class Enum : Object
{
    protected Enum(IntPtr handle, JniHandleOwnership transfer)
        : base(handle, transfer)
    {
    }
}
