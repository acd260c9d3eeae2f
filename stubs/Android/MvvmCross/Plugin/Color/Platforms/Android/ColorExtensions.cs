// Stand-in for MvvmCross's Android platform (no Android workload here): the Color plugin's Android helpers, System.Drawing.Color to Android.Graphics.Color.
namespace MvvmCross.Plugin.Color.Platforms.Android;

public static class ColorExtensions
{
    public static global::Android.Graphics.Color ToNativeColor(this System.Drawing.Color color)
        => global::Android.Graphics.Color.Argb(color.A, color.R, color.G, color.B);
}
