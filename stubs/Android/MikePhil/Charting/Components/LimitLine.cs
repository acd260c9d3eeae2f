// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Components.LimitLine, a labelled reference line on an axis.

namespace MikePhil.Charting.Components;

public partial class LimitLine : Java.Lang.Object
{
    public LimitLine(float limit, string label)
    {
        Limit = limit;
        Label = label;
    }

    public float Limit { get; }

    public string Label { get; }

    public float LineWidth { get; set; } = 2f;

    public float TextSize { get; set; } = 10f;

    public int LineColor { get; set; }

    public LimitLabelPosition LabelPosition { get; set; } = LimitLabelPosition.RightTop;
}
