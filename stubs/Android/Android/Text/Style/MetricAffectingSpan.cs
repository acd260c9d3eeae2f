// Stand-in for Mono.Android (no Android workload here): Android.Text.Style.MetricAffectingSpan, a span that changes the size of characters.

namespace Android.Text.Style;

public abstract class MetricAffectingSpan : CharacterStyle
{
    public abstract void UpdateMeasureState(TextPaint textPaint);
}
