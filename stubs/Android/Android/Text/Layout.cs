// Stand-in for Mono.Android (no Android workload here): Android.Text.Layout, text laid out in lines (a TextView has none here, as nothing is measured).

namespace Android.Text;

public abstract class Layout : Java.Lang.Object
{
    public abstract int LineCount { get; }

    public abstract int GetLineStart(int line);

    public int GetLineEnd(int line) => GetLineStart(line + 1);

    public abstract int GetLineBaseline(int line);

    public abstract int GetLineForVertical(int vertical);

    public abstract int GetOffsetForHorizontal(int line, float horiz);
}
