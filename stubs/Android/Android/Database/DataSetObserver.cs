// Stand-in for Mono.Android (no Android workload here): Android.Database.DataSetObserver.
using Android.Runtime;

namespace Android.Database;

public abstract class DataSetObserver : Java.Lang.Object
{
    protected DataSetObserver()
    {
    }

    protected DataSetObserver(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public virtual void OnChanged()
    {
    }

    public virtual void OnInvalidated()
    {
    }
}
