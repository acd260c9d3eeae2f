// Stand-in for Mono.Android (no Android workload here): Android.Text.SpannedString, fixed text with fixed spans.
using System.Collections;
using Java.Lang;

namespace Android.Text;

public sealed class SpannedString : SpannableStringInternal, ISpanned
{
    public SpannedString(ICharSequence source)
        : base(source, 0, source?.Length() ?? 0)
    {
    }

    public SpannedString(string source)
        : this(new Java.Lang.String(source))
    {
    }

    internal SpannedString(ICharSequence source, int start, int end)
        : base(source, start, end)
    {
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
