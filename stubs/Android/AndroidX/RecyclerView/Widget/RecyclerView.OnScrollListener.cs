// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.OnScrollListener.
using Android.Runtime;

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public abstract class OnScrollListener : Java.Lang.Object
    {
        protected OnScrollListener()
        {
        }

        protected OnScrollListener(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
        }

        public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
        }
    }
}
