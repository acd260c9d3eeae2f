// Stand-in for Mono.Android (no Android workload here): Android.Runtime.JNINativeWrapper; the delegate is returned as it is.
namespace Android.Runtime;

public static class JNINativeWrapper
{
    public static Delegate CreateDelegate(Delegate dlg) => dlg;
}
