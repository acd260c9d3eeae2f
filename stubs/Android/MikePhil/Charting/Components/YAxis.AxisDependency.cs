// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Components.YAxis.AxisDependency, the side of an axis.

namespace MikePhil.Charting.Components;

public partial class YAxis
{
    public enum AxisDependency
    {
        Left,
        Right,
    }
}
