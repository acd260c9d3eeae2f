// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.App.ActionBar.
using Android.Graphics.Drawables;
using Java.Lang;

namespace AndroidX.AppCompat.App;

public abstract class ActionBar : Java.Lang.Object
{
    public abstract ICharSequence TitleFormatted { get; set; }

    public string Title
    {
        get => TitleFormatted?.ToString();
        set => TitleFormatted = value == null ? null : new Java.Lang.String(value);
    }

    public virtual ICharSequence SubtitleFormatted { get; set; }

    public string Subtitle
    {
        get => SubtitleFormatted?.ToString();
        set => SubtitleFormatted = value == null ? null : new Java.Lang.String(value);
    }

    public virtual bool IsShowing { get; private set; } = true;

    public virtual float Elevation { get; set; }

    public virtual void Show() => IsShowing = true;

    public virtual void Hide() => IsShowing = false;

    /// <summary>
    /// This and the display and home setters below do nothing here; in AndroidX they change what
    /// the bar shows.
    /// </summary>
    public virtual void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
    {
    }

    public virtual void SetDisplayShowHomeEnabled(bool showHome)
    {
    }

    public virtual void SetDisplayShowTitleEnabled(bool showTitle)
    {
    }

    public virtual void SetHomeButtonEnabled(bool enabled)
    {
    }

    public virtual void SetHomeAsUpIndicator(int resId)
    {
    }

    public virtual void SetHomeAsUpIndicator(Drawable indicator)
    {
    }
}
