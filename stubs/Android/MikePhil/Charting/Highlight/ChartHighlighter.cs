// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Highlight.ChartHighlighter; the charts hold no data here, so no value is found.
using Android.Runtime;
using MikePhil.Charting.Data;
using MikePhil.Charting.Interfaces.Datasets;

namespace MikePhil.Charting.Highlight;

public class ChartHighlighter : Java.Lang.Object
{
    public ChartHighlighter(Java.Lang.Object chart)
    {
    }

    protected ChartHighlighter(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    protected virtual Highlight GetHighlightForX(float xVal, float x, float y) => null;

    protected virtual IList<Highlight> GetHighlightsAtXValue(float xVal, float x, float y) => new List<Highlight>();

    protected virtual IList<Highlight> BuildHighlights(IDataSet set, int dataSetIndex, float xVal, DataSet.Rounding rounding) => new List<Highlight>();
}
