// Stand-in for Mono.Android (no Android workload here): Android.Text.Style.ClickableSpan, a span that runs OnClick when its text is tapped.
using Android.Views;

namespace Android.Text.Style;

public abstract class ClickableSpan : CharacterStyle
{
    public abstract void OnClick(View widget);

    public override void UpdateDrawState(TextPaint ds)
    {
    }
}
