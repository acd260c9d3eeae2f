// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.Widget.Toolbar, which remembers its title and navigation icon and raises its navigation click when a test performs it.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace AndroidX.AppCompat.Widget;

public partial class Toolbar : ViewGroup
{
    private View.IOnClickListener _navigationOnClickListener;

    public Toolbar(Context context)
        : base(context)
    {
    }

    public Toolbar(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public event EventHandler<NavigationClickEventArgs> NavigationClick;

    public virtual ICharSequence TitleFormatted { get; set; }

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

    public virtual Drawable NavigationIcon { get; set; }

    public virtual ICharSequence NavigationContentDescriptionFormatted { get; set; }

    public string NavigationContentDescription
    {
        get => NavigationContentDescriptionFormatted?.ToString();
        set => NavigationContentDescriptionFormatted = value == null ? null : new Java.Lang.String(value);
    }

    public virtual void SetNavigationIcon(int resId)
    {
    }

    public virtual void SetNavigationOnClickListener(View.IOnClickListener listener)
    {
        _navigationOnClickListener = listener;
    }

    /// <summary>
    /// What a tap on the navigation button does: raises NavigationClick and calls the navigation listener.
    /// </summary>
    public void PerformNavigationClick()
    {
        NavigationClick?.Invoke(this, new NavigationClickEventArgs(true));
        _navigationOnClickListener?.OnClick(this);
    }
}
