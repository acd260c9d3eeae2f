// Stand-in for Mono.Android (no Android workload here): Android.Text.TextChangedEventArgs, the text a TextView now holds.
using Java.Lang;

namespace Android.Text;

public class TextChangedEventArgs : EventArgs
{
    public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
    {
        Text = text;
        Start = start;
        BeforeCount = before;
        AfterCount = after;
    }

    public IEnumerable<char> Text { get; }

    public int Start { get; }

    public int BeforeCount { get; }

    public int AfterCount { get; }
}
