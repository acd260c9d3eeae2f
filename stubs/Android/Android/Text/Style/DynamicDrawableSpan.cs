// Stand-in for Mono.Android (no Android workload here): Android.Text.Style.DynamicDrawableSpan, a span drawn as a drawable.
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.Lang;

namespace Android.Text.Style;

public abstract class DynamicDrawableSpan : ReplacementSpan
{
    public abstract Drawable Drawable { get; }

    public override int GetSize(Paint paint, ICharSequence text, int start, int end, Paint.FontMetricsInt fm) => Drawable?.Bounds.Right ?? 0;

    public override void Draw(Canvas canvas, ICharSequence text, int start, int end, float x, int top, int y, int bottom, Paint paint)
    {
    }
}
