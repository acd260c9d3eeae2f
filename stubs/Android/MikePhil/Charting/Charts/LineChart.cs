// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Charts.LineChart, a chart view that keeps its settings and draws nothing.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MikePhil.Charting.Components;

namespace MikePhil.Charting.Charts;

public class LineChart : ViewGroup
{
    public LineChart(Context context)
        : base(context)
    {
    }

    public LineChart(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public LineChart(Context context, IAttributeSet attrs, int defStyle)
        : base(context, attrs, defStyle)
    {
    }

    protected LineChart(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public YAxis AxisLeft { get; } = new YAxis(YAxis.AxisDependency.Left);

    /// <summary>
    /// This and the next two methods do nothing here, while MPAndroidChart moves the viewport, sets
    /// its offsets and highlights a value.
    /// </summary>
    public void CenterViewTo(float xValue, float yValue, YAxis.AxisDependency axis)
    {
    }

    public void SetViewPortOffsets(float left, float top, float right, float bottom)
    {
    }

    public void HighlightValue(float x, float y, int dataSetIndex)
    {
    }
}
