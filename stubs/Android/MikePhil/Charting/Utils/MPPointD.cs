// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Utils.MPPointD, a point in chart values.

namespace MikePhil.Charting.Utils;

public class MPPointD : Java.Lang.Object
{
    public double X { get; set; }

    public double Y { get; set; }
}
