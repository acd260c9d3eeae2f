// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.SnapHelper; nothing is laid out, so there is no view to snap to.
using Android.Views;

namespace AndroidX.RecyclerView.Widget;

public abstract class SnapHelper : RecyclerView.OnFlingListener
{
    protected SnapHelper()
    {
    }

    internal RecyclerView RecyclerView { get; private set; }

    public virtual void AttachToRecyclerView(RecyclerView recyclerView)
    {
        RecyclerView = recyclerView;
    }

    public override bool OnFling(int velocityX, int velocityY) => false;

    public abstract View FindSnapView(RecyclerView.LayoutManager layoutManager);

    public abstract int[] CalculateDistanceToFinalSnap(RecyclerView.LayoutManager layoutManager, View targetView);

    public abstract int FindTargetSnapPosition(RecyclerView.LayoutManager layoutManager, int velocityX, int velocityY);
}
