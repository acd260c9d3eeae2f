// Stand-in for MvvmCross's Android platform (no Android workload here): MvxBroadcastReceiver, a receiver that makes sure the setup ran before it handles a broadcast.
using Android.Content;
using Android.Runtime;
using MvvmCross.Platforms.Android.Core;

namespace MvvmCross.Platforms.Android.Services;

public class MvxBroadcastReceiver : BroadcastReceiver
{
    public MvxBroadcastReceiver()
    {
    }

    protected MvxBroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public override void OnReceive(Context context, Intent intent)
    {
        MvxAndroidSetupSingleton.EnsureSingletonAvailable(context?.ApplicationContext).EnsureInitialized();
    }
}
