// Stand-in for Mono.Android (no Android workload here): Android.Text.SpannableStringBuilder, text and spans that can both be changed.
using System.Collections;
using System.Text;
using Java.Lang;

namespace Android.Text;

public class SpannableStringBuilder : Java.Lang.Object, IEditable
{
    readonly StringBuilder _text = new();
    readonly SpanList _spans = new();

    public SpannableStringBuilder()
    {
    }

    public SpannableStringBuilder(ICharSequence text)
        : this(text, 0, text?.Length() ?? 0)
    {
    }

    public SpannableStringBuilder(string text)
        : this(new Java.Lang.String(text))
    {
    }

    public SpannableStringBuilder(ICharSequence text, int start, int end)
    {
        _text.Append(text?.ToString(), start, end - start);
        _spans.CopyFrom(text, start, end);
    }

    public SpannableStringBuilder Append(string text) => Append(new Java.Lang.String(text));

    /// <summary>Adds the text, and its spans, at the end.</summary>
    public SpannableStringBuilder Append(ICharSequence text)
    {
        var at = _text.Length;
        var copy = new SpannableStringBuilder(text);
        _text.Append(copy._text);
        foreach (var what in copy.GetSpans(0, copy.Length(), null))
            _spans.Set(what, copy.GetSpanStart(what) + at, copy.GetSpanEnd(what) + at, copy.GetSpanFlags(what));
        return this;
    }

    public char CharAt(int index) => _text[index];

    public int Length() => _text.Length;

    public ICharSequence SubSequenceFormatted(int start, int end) => new SpannableStringBuilder(this, start, end);

    public override string ToString() => _text.ToString();

    public IEnumerator<char> GetEnumerator() => ToString().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Stores the span without Android's bounds check, which throws IndexOutOfBoundsException when
    /// start or end falls outside the text or start is past end.
    /// </summary>
    public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => _spans.Set(what, start, end, flags);

    public void RemoveSpan(Java.Lang.Object what) => _spans.Remove(what);

    public int GetSpanStart(Java.Lang.Object tag) => _spans.StartOf(tag);

    public int GetSpanEnd(Java.Lang.Object tag) => _spans.EndOf(tag);

    public SpanTypes GetSpanFlags(Java.Lang.Object tag) => _spans.FlagsOf(tag);

    public Java.Lang.Object[] GetSpans(int queryStart, int queryEnd, Class kind) => _spans.Get(queryStart, queryEnd, kind);
}
