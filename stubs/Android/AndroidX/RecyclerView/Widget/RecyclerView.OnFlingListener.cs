// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.OnFlingListener.
namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public abstract class OnFlingListener : Java.Lang.Object
    {
        public abstract bool OnFling(int velocityX, int velocityY);
    }
}
