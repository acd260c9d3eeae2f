// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.LayoutManager.
using Android.Runtime;

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public abstract class LayoutManager : Java.Lang.Object
    {
        protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract LayoutParams GenerateDefaultLayoutParams();
    }
}
