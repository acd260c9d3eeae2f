// Stand-in for Google Play services Tasks (no Android workload here): Android.Gms.Tasks.Task, here always already finished (with a result, or with an exception), so a listener is told at once.

namespace Android.Gms.Tasks;

public class Task : Java.Lang.Object
{
    internal Task(Java.Lang.Object result)
    {
        Result = result;
    }

    /// <summary>A task that finished with the exception.</summary>
    internal static Task FromException(Java.Lang.Exception exception) => new Task(null) { Exception = exception };

    public bool IsSuccessful => Exception == null;

    public bool IsCanceled => false;

    public Java.Lang.Object Result { get; }

    public Java.Lang.Exception Exception { get; private init; }

    public Task AddOnCompleteListener(IOnCompleteListener listener)
    {
        listener.OnComplete(this);
        return this;
    }
}
