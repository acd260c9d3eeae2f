// Stand-in for Mono.Android (no Android workload here): Android.Widget.Toast; there is no screen, so Show shows nothing.
using Android.Content;

namespace Android.Widget;

public class Toast : Java.Lang.Object
{
    public static Toast MakeText(Context context, string text, ToastLength duration) => new();

    public virtual void Show()
    {
    }
}
