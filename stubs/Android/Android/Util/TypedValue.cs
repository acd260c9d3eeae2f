// Stand-in for Mono.Android (no Android workload here): Android.Util.TypedValue, with Android's unit conversions.
namespace Android.Util;

public class TypedValue : Java.Lang.Object
{
    public int Data { get; set; }

    public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
    {
        ComplexUnitType.Dip => value * metrics.Density,
        ComplexUnitType.Sp => value * metrics.ScaledDensity,
        ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
        ComplexUnitType.In => value * metrics.Xdpi,
        ComplexUnitType.Mm => value * metrics.Xdpi / 25.4f,
        _ => value,
    };

    /// <summary>There are no resolved dimensions here (no theme attributes resolve), so this is 0.</summary>
    public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics) => 0;
}
