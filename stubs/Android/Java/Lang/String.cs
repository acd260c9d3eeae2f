// Stand-in for Mono.Android (no Android workload here): Java.Lang.String, a Java string holding a .NET string.
using System.Collections;

namespace Java.Lang;

public sealed class String : Object, ICharSequence
{
    readonly string _value;

    public String()
        : this(string.Empty)
    {
    }

    public String(string value)
    {
        _value = value ?? string.Empty;
    }

    /// <summary>
    /// An index out of range throws .NET's IndexOutOfRangeException here, not Java's
    /// StringIndexOutOfBoundsException.
    /// </summary>
    public char CharAt(int index) => _value[index];

    public int Length() => _value.Length;

    public ICharSequence SubSequenceFormatted(int start, int end) => new String(_value.Substring(start, end - start));

    public override string ToString() => _value;

    public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public static explicit operator string(String value) => value?._value;
}
