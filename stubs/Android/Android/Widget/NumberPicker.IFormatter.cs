// Stand-in for Mono.Android (no Android workload here): Android.Widget.NumberPicker.IFormatter.
using Android.Runtime;

namespace Android.Widget;

public partial class NumberPicker
{
    public interface IFormatter : IJavaObject
    {
        string Format(int value);
    }
}
