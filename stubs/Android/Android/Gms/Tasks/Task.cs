// Stand-in for Google Play services Tasks (no Android workload here): Android.Gms.Tasks.Task, here always already finished, so a listener is told at once.

namespace Android.Gms.Tasks;

public class Task : Java.Lang.Object
{
    internal Task(Java.Lang.Object result)
    {
        Result = result;
    }

    public bool IsSuccessful => true;

    public bool IsCanceled => false;

    public Java.Lang.Object Result { get; }

    public Java.Lang.Exception Exception => null;

    public Task AddOnCompleteListener(IOnCompleteListener listener)
    {
        listener.OnComplete(this);
        return this;
    }
}
