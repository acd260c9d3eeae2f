// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Components.YAxis, a value axis that keeps its range and limit lines.

namespace MikePhil.Charting.Components;

public partial class YAxis : Java.Lang.Object
{
    readonly List<LimitLine> _limitLines = new();

    public YAxis(AxisDependency position)
    {
        Dependency = position;
    }

    public AxisDependency Dependency { get; }

    public float AxisMaximum { get; set; }

    public float AxisMinimum { get; set; }

    public IList<LimitLine> LimitLines => _limitLines;

    public void AddLimitLine(LimitLine limitLine) => _limitLines.Add(limitLine);

    public void RemoveLimitLine(LimitLine limitLine) => _limitLines.Remove(limitLine);
}
