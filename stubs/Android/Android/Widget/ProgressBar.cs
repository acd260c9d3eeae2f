// Stand-in for Mono.Android (no Android workload here): Android.Widget.ProgressBar, a bar that keeps its progress.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class ProgressBar : View
{
    int _progress;

    public ProgressBar(Context context)
        : base(context)
    {
    }

    public ProgressBar(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Lowering Max here leaves Progress as it is, unlike Android, which pulls the progress down to
    /// the new max.
    /// </summary>
    public virtual int Max { get; set; } = 100;

    /// <summary>Kept within 0..Max, as on Android.</summary>
    public virtual int Progress
    {
        get => _progress;
        set
        {
            var progress = Math.Clamp(value, 0, Math.Max(Max, 0));
            if (progress == _progress)
                return;
            _progress = progress;
            OnProgressChanged(progress);
        }
    }

    public Drawable IndeterminateDrawable { get; set; } = new ColorDrawable(Color.Transparent);

    public ColorStateList IndeterminateTintList { get; set; }

    public Drawable ProgressDrawable { get; set; }

    private protected virtual void OnProgressChanged(int progress)
    {
    }
}
