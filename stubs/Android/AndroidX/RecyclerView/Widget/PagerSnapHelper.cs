// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.PagerSnapHelper.
using Android.Views;

namespace AndroidX.RecyclerView.Widget;

public class PagerSnapHelper : SnapHelper
{
    /// <summary>
    /// Never snaps in this stub; AndroidX finds the view closest to the center.
    /// </summary>
    public override View FindSnapView(RecyclerView.LayoutManager layoutManager) => null;

    public override int[] CalculateDistanceToFinalSnap(RecyclerView.LayoutManager layoutManager, View targetView) => new int[2];

    public override int FindTargetSnapPosition(RecyclerView.LayoutManager layoutManager, int velocityX, int velocityY) => RecyclerView.NoPosition;
}
