// Stand-in for Mono.Android (no Android workload here): Android.Text.SpannableString, fixed text whose spans can be changed.
using System.Collections;
using Java.Lang;

namespace Android.Text;

public class SpannableString : SpannableStringInternal, ISpannable
{
    public SpannableString(ICharSequence source)
        : base(source, 0, source?.Length() ?? 0)
    {
    }

    public SpannableString(string source)
        : this(new Java.Lang.String(source))
    {
    }

    public static SpannableString ValueOf(string source) => new SpannableString(source);

    public static SpannableString ValueOf(ICharSequence source) => source as SpannableString ?? new SpannableString(source);

    /// <summary>
    /// Stores the span without Android's bounds check, which throws IndexOutOfBoundsException for
    /// ends outside the text.
    /// </summary>
    public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Set(what, start, end, flags);

    public void RemoveSpan(Java.Lang.Object what) => Spans.Remove(what);

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
