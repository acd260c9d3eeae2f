// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Animation.ChartAnimator; charts do not animate here.

namespace MikePhil.Charting.Animation;

public class ChartAnimator : Java.Lang.Object
{
}
