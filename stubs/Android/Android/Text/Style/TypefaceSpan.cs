// Stand-in for Mono.Android (no Android workload here): Android.Text.Style.TypefaceSpan, a span drawn in a named font family.
namespace Android.Text.Style;

public class TypefaceSpan : MetricAffectingSpan
{
    public TypefaceSpan(string family)
    {
        Family = family;
    }

    public string Family { get; }

    public override void UpdateDrawState(TextPaint ds)
    {
    }

    public override void UpdateMeasureState(TextPaint paint)
    {
    }
}
