// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Components.LimitLine.LimitLabelPosition.

namespace MikePhil.Charting.Components;

public partial class LimitLine
{
    public enum LimitLabelPosition
    {
        LeftTop,
        LeftBottom,
        RightTop,
        RightBottom,
    }
}
