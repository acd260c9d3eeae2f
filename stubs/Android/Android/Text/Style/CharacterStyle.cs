// Stand-in for Mono.Android (no Android workload here): Android.Text.Style.CharacterStyle, a span that changes how characters are drawn.

namespace Android.Text.Style;

public abstract class CharacterStyle : Java.Lang.Object
{
    public abstract void UpdateDrawState(TextPaint tp);
}
