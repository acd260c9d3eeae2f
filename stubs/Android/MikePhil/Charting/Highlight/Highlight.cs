// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Highlight.Highlight, a selected chart value.

namespace MikePhil.Charting.Highlight;

public class Highlight : Java.Lang.Object
{
    readonly float _x;

    public Highlight(float x, float y, int dataSetIndex)
    {
        _x = x;
    }

    public float GetX() => _x;
}
