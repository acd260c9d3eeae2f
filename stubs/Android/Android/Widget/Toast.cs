// Stand-in for Mono.Android (no Android workload here): Android.Widget.Toast; there is no screen, so Show shows nothing and only remembers the toast.
using Android.Content;

namespace Android.Widget;

public class Toast : Java.Lang.Object
{
    /// <summary>The toast shown last, so a test can read it.</summary>
    public static Toast LastShown { get; private set; }

    public static Toast MakeText(Context context, string text, ToastLength duration) => new() { Text = text, Duration = duration };

    public string Text { get; private set; }

    public ToastLength Duration { get; private set; }

    public virtual void Show()
    {
        LastShown = this;
    }
}
