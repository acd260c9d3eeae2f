// Stand-in for Mono.Android (no Android workload here): Android.Util.DisplayMetrics.
namespace Android.Util;

public class DisplayMetrics : Java.Lang.Object
{
    /// <summary>The stand-in screen: a 1080x1920 phone at 480 dpi (density 3).</summary>
    internal static DisplayMetrics ForStandInScreen() => new DisplayMetrics
    {
        WidthPixels = 1080,
        HeightPixels = 1920,
        Density = 3f,
        ScaledDensity = 3f,
        DensityDpi = DisplayMetricsDensity.Xxhigh,
        Xdpi = 480f,
        Ydpi = 480f,
    };

    public float Density { get; set; }

    public DisplayMetricsDensity DensityDpi { get; set; }

    public int HeightPixels { get; set; }

    public int WidthPixels { get; set; }

    public float ScaledDensity { get; set; }

    public float Xdpi { get; set; }

    public float Ydpi { get; set; }
}
