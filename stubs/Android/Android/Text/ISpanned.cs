// Stand-in for Mono.Android (no Android workload here): Android.Text.ISpanned, text with spans marked on it.
using Java.Lang;

namespace Android.Text;

public interface ISpanned : ICharSequence
{
    int GetSpanStart(Java.Lang.Object tag);

    int GetSpanEnd(Java.Lang.Object tag);

    SpanTypes GetSpanFlags(Java.Lang.Object tag);

    Java.Lang.Object[] GetSpans(int start, int end, Class type);
}
