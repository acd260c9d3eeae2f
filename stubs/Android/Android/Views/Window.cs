// Stand-in for Mono.Android (no Android workload here): Android.Views.Window, an activity's or dialog's window that remembers what is set on it.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views;

public class Window : Java.Lang.Object
{
    View _decorView;

    public Window(Context context)
    {
        Context = context;
    }

    public Context Context { get; }

    public WindowManagerLayoutParams Attributes { get; set; } = new();

    /// <summary>The top view of the window, made on first request.</summary>
    public View DecorView => _decorView ??= new Android.Widget.FrameLayout(Context);

    public int StatusBarColor { get; private set; }

    public void SetStatusBarColor(Color color)
    {
        StatusBarColor = color.ToArgb();
    }

    public void SetSoftInputMode(SoftInput mode)
    {
        Attributes.SoftInputMode = mode;
    }

    public void AddFlags(WindowManagerFlags flags)
    {
        Attributes.Flags |= flags;
    }

    public void SetBackgroundDrawable(Drawable drawable)
    {
    }

    public void SetLayout(int width, int height)
    {
        Attributes.Width = width;
        Attributes.Height = height;
    }
}
