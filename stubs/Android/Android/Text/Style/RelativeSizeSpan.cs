// Stand-in for Mono.Android (no Android workload here): Android.Text.Style.RelativeSizeSpan.

namespace Android.Text.Style;

public class RelativeSizeSpan : MetricAffectingSpan
{
    public RelativeSizeSpan(float proportion)
    {
    }

    public override void UpdateDrawState(TextPaint ds)
    {
    }

    public override void UpdateMeasureState(TextPaint ds)
    {
    }
}
