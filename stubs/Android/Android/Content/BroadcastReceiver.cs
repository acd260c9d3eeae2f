// Stand-in for Mono.Android (no Android workload here): Android.Content.BroadcastReceiver; the host (or a test) delivers a broadcast by calling OnReceive.
using Android.Runtime;

namespace Android.Content;

public abstract class BroadcastReceiver : Java.Lang.Object
{
    protected BroadcastReceiver()
    {
    }

    protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public abstract void OnReceive(Context context, Intent intent);
}
