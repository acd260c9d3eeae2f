// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Drawables.Drawable, something drawable that keeps its bounds (nothing is drawn here).

namespace Android.Graphics.Drawables;

public abstract class Drawable : Java.Lang.Object
{
    public Rect Bounds { get; } = new();

    public virtual int IntrinsicWidth => -1;

    public virtual int IntrinsicHeight => -1;

    public void SetBounds(int left, int top, int right, int bottom)
    {
        Bounds.Set(left, top, right, bottom);
    }

    public virtual Drawable Mutate() => this;

    public virtual void Draw(Canvas canvas)
    {
    }

    public virtual void SetColorFilter(ColorFilter colorFilter)
    {
    }

    public void SetColorFilter(Color color, PorterDuff.Mode mode)
    {
    }

    public virtual void SetTint(int tintColor)
    {
    }
}
