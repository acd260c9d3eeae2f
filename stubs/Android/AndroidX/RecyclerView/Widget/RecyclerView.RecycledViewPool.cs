// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.RecycledViewPool.
namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public class RecycledViewPool : Java.Lang.Object
    {
        public virtual void SetMaxRecycledViews(int viewType, int max)
        {
        }

        public virtual void Clear()
        {
        }
    }
}
