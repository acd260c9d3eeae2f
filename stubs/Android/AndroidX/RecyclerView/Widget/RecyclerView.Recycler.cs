// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.Recycler.
namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public sealed class Recycler : Java.Lang.Object
    {
    }
}
