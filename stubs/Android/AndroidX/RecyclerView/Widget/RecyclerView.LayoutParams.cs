// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams.

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public class LayoutParams : Java.Lang.Object
    {
    }
}
