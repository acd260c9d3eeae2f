// Stand-in for Mono.Android (no Android workload here): Android.Text.Style.ReplacementSpan, a span drawn in place of its characters.
using Android.Graphics;
using Java.Lang;

namespace Android.Text.Style;

public abstract class ReplacementSpan : MetricAffectingSpan
{
    public abstract int GetSize(Paint paint, ICharSequence text, int start, int end, Paint.FontMetricsInt fm);

    public abstract void Draw(Canvas canvas, ICharSequence text, int start, int end, float x, int top, int y, int bottom, Paint paint);

    public override void UpdateDrawState(TextPaint ds)
    {
    }

    public override void UpdateMeasureState(TextPaint p)
    {
    }
}
