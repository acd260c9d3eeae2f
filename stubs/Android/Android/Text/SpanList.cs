// Stand-in for Mono.Android (no Android workload here): the spans (styles, links) marked on a piece of text, kept for SpannableString, SpannedString and SpannableStringBuilder.
using Java.Lang;

namespace Android.Text;

internal sealed class SpanList
{
    sealed class Span
    {
        public Java.Lang.Object What;
        public int Start;
        public int End;
        public SpanTypes Flags;
    }

    readonly List<Span> _spans = new();

    /// <summary>Copies the spans of the source that fall in [start, end), moved to start at 0.</summary>
    public void CopyFrom(ICharSequence source, int start, int end)
    {
        if (source is not ISpanned spanned)
            return;
        foreach (var what in spanned.GetSpans(start, end, null))
        {
            var spanStart = System.Math.Max(spanned.GetSpanStart(what), start) - start;
            var spanEnd = System.Math.Min(spanned.GetSpanEnd(what), end) - start;
            Set(what, spanStart, spanEnd, spanned.GetSpanFlags(what));
        }
    }

    public void Set(Java.Lang.Object what, int start, int end, SpanTypes flags)
    {
        var span = _spans.Find(s => s.What == what);
        if (span == null)
            _spans.Add(span = new Span { What = what });
        span.Start = start;
        span.End = end;
        span.Flags = flags;
    }

    public void Remove(Java.Lang.Object what) => _spans.RemoveAll(s => s.What == what);

    public int StartOf(Java.Lang.Object what) => _spans.Find(s => s.What == what)?.Start ?? -1;

    public int EndOf(Java.Lang.Object what) => _spans.Find(s => s.What == what)?.End ?? -1;

    public SpanTypes FlagsOf(Java.Lang.Object what) => _spans.Find(s => s.What == what)?.Flags ?? 0;

    /// <summary>The spans touching [start, end) whose class is kind (or any class when kind is null), in the order they were set.</summary>
    public Java.Lang.Object[] Get(int start, int end, Class kind)
        => _spans.Where(s => s.Start <= end && s.End >= start && (kind == null || IsOfClass(s.What.GetType(), kind)))
            .Select(s => s.What)
            .ToArray();

    static bool IsOfClass(Type type, Class kind)
    {
        for (var t = type; t != null; t = t.BaseType)
            if (t.FullName == kind.Name)
                return true;
        return type.GetInterfaces().Any(i => i.FullName == kind.Name);
    }
}
