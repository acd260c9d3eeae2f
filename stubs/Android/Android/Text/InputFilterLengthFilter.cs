// Stand-in for Mono.Android (no Android workload here): Android.Text.InputFilterLengthFilter, the filter that caps an EditText's length (filters are not run here).
using Java.Lang;

namespace Android.Text;

public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
{
    public InputFilterLengthFilter(int max)
    {
        Max = max;
    }

    public int Max { get; }

    /// <summary>Null keeps the typed text as it is.</summary>
    public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend) => null;
}
