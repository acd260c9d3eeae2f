// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.ItemAnimator.
namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public abstract class ItemAnimator : Java.Lang.Object
    {
        public long AddDuration { get; set; }

        public long ChangeDuration { get; set; }

        public long MoveDuration { get; set; }

        public long RemoveDuration { get; set; }
    }
}
