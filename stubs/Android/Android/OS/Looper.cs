// Stand-in for Mono.Android (no Android workload here): Android.OS.Looper. There is no message loop: handlers run posts inline, so every thread counts as the main (UI) thread, and Loop returns at once.

namespace Android.OS;

public sealed class Looper : Java.Lang.Object
{
    [ThreadStatic]
    static Looper _threadLooper;

    Looper()
    {
    }

    public static Looper MainLooper { get; } = new Looper();

    public bool IsCurrentThread => this == MainLooper || this == _threadLooper;

    public MessageQueue Queue { get; } = new MessageQueue();

    public static Looper MyLooper() => _threadLooper;

    public static void Prepare()
    {
        if (_threadLooper != null)
            throw new Java.Lang.RuntimeException("Only one Looper may be created per thread");
        _threadLooper = new Looper();
    }

    public static void Loop()
    {
    }

    public void Quit()
    {
    }

    public void QuitSafely()
    {
    }
}
