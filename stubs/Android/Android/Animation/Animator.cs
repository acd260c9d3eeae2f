// Stand-in for Mono.Android (no Android workload here): Android.Animation.Animator; nothing animates here.

namespace Android.Animation;

public abstract class Animator : Java.Lang.Object
{
    public virtual void Start()
    {
    }

    public virtual void Cancel()
    {
    }
}
