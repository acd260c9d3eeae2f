// Stand-in for Mono.Android (no Android workload here): Android.Text.Selection; there is no cursor here, so selections are not kept.

namespace Android.Text;

public class Selection : Java.Lang.Object
{
    public static void SetSelection(ISpannable text, int start, int stop)
    {
    }

    public static void RemoveSelection(ISpannable text)
    {
    }
}
