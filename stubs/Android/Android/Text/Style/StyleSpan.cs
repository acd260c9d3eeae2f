// Stand-in for Mono.Android (no Android workload here): Android.Text.Style.StyleSpan.
using Android.Graphics;

namespace Android.Text.Style;

public class StyleSpan : MetricAffectingSpan
{
    public StyleSpan(TypefaceStyle style)
    {
    }

    public override void UpdateDrawState(TextPaint ds)
    {
    }

    public override void UpdateMeasureState(TextPaint paint)
    {
    }
}
