// Stand-in for Mono.Android (no Android workload here): Java.Lang.ICharSequence, Java's read-only text.
using Android.Runtime;

namespace Java.Lang;

public interface ICharSequence : IJavaObject, IEnumerable<char>
{
    char CharAt(int index);

    int Length();

    ICharSequence SubSequenceFormatted(int start, int end);

    string ToString();
}
