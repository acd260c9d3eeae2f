// Stand-in for Mono.Android (no Android workload here): Android.OS.Handler. There is no message loop: a post runs inline, a delayed post runs once its delay has passed (on a pool thread).
namespace Android.OS;

public class Handler : Java.Lang.Object
{
    public Handler()
        : this(Looper.MyLooper() ?? Looper.MainLooper)
    {
    }

    public Handler(Looper looper)
    {
    }

    public bool Post(Action action)
    {
        action();
        return true;
    }

    public bool Post(Java.Lang.IRunnable r)
    {
        r.Run();
        return true;
    }

    public bool PostDelayed(Action action, long delayMillis)
    {
        if (delayMillis <= 0)
            action();
        else
            Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(_ => action(), TaskScheduler.Default);
        return true;
    }
}
