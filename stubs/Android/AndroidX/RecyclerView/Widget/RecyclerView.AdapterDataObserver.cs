// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.AdapterDataObserver.
using Android.Runtime;

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public abstract class AdapterDataObserver : Java.Lang.Object
    {
        protected AdapterDataObserver()
        {
        }

        protected AdapterDataObserver(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public virtual void OnChanged()
        {
        }

        public virtual void OnItemRangeChanged(int positionStart, int itemCount)
        {
        }

        public virtual void OnItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload)
        {
            OnItemRangeChanged(positionStart, itemCount);
        }

        public virtual void OnItemRangeInserted(int positionStart, int itemCount)
        {
        }

        public virtual void OnItemRangeRemoved(int positionStart, int itemCount)
        {
        }

        public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount)
        {
        }
    }
}
