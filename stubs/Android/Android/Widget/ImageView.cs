// Stand-in for Mono.Android (no Android workload here): Android.Widget.ImageView, a view that keeps the drawable, matrix and scale type set on it (drawing nothing).
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class ImageView : View
{
    ScaleType _scaleType = ScaleType.FitCenter;

    public ImageView(Context context)
        : base(context)
    {
    }

    public ImageView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public ImageView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected ImageView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public Drawable Drawable { get; private set; }

    public virtual Matrix ImageMatrix { get; set; } = new();

    public ColorStateList ImageTintList { get; set; }

    public virtual ScaleType GetScaleType() => _scaleType;

    public virtual void SetScaleType(ScaleType scaleType)
    {
        _scaleType = scaleType;
    }

    public virtual void SetImageDrawable(Drawable drawable)
    {
        Drawable = drawable;
    }

    /// <summary>No resources to load here: the view shows no drawable.</summary>
    public virtual void SetImageResource(int resId)
    {
        Drawable = null;
    }

    public virtual void SetImageURI(Android.Net.Uri uri)
    {
        Drawable = null;
    }

    /// <summary>Sets the view's box; true when it changed.</summary>
    protected virtual bool SetFrame(int l, int t, int r, int b)
    {
        var changed = l != Left || t != Top || r != Right || b != Bottom;
        Layout(l, t, r, b);
        return changed;
    }
}
