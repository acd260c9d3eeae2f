// Stand-in for Mono.Android (no Android workload here): Android.Text.SpannableStringInternal, fixed text with spans.
using System.Collections;
using Java.Lang;

namespace Android.Text;

public abstract class SpannableStringInternal : Java.Lang.Object
{
    readonly string _text;

    private protected SpannableStringInternal(ICharSequence source, int start, int end)
    {
        // A null source gives empty text here, where Android calls toString on it and throws
        // NullPointerException.
        _text = source?.ToString().Substring(start, end - start) ?? string.Empty;
        Spans.CopyFrom(source, start, end);
    }

    private protected SpanList Spans { get; } = new();

    public char CharAt(int i) => _text[i];

    public int Length() => _text.Length;

    public ICharSequence SubSequenceFormatted(int start, int end) => new SpannedString((ICharSequence)this, start, end);

    public override string ToString() => _text;

    public IEnumerator<char> GetEnumerator() => _text.GetEnumerator();

    public int GetSpanStart(Java.Lang.Object what) => Spans.StartOf(what);

    public int GetSpanEnd(Java.Lang.Object what) => Spans.EndOf(what);

    public SpanTypes GetSpanFlags(Java.Lang.Object what) => Spans.FlagsOf(what);

    public Java.Lang.Object[] GetSpans(int queryStart, int queryEnd, Class kind) => Spans.Get(queryStart, queryEnd, kind);
}
