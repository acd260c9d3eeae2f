// Stand-in for Mono.Android (no Android workload here): Android.Content.Res.Resources. The program's resource values are not loaded here: lookups give 0, null or an empty string, and the screen is the stand-in phone screen.
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res;

public partial class Resources : Java.Lang.Object
{
    internal Resources()
    {
    }

    public DisplayMetrics DisplayMetrics { get; } = DisplayMetrics.ForStandInScreen();

    public float GetDimension(int id) => 0;

    public int GetDimensionPixelSize(int id) => 0;

    public Drawable GetDrawable(int id) => null;

    /// <summary>No string table is loaded here: every string is empty.</summary>
    public string GetString(int id) => string.Empty;

    public int GetIdentifier(string name, string defType, string defPackage) => 0;
}
