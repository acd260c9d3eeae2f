// Stand-in for Mono.Android (no Android workload here): Android.Content.Res.ColorStateList; nothing is drawn, so it keeps no colours.
namespace Android.Content.Res;

public class ColorStateList : Java.Lang.Object
{
    ColorStateList()
    {
    }

    public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList();
}
