// Stand-in for Mono.Android (no Android workload here): Android.Widget.NumberPicker.IOnValueChangeListener.
using Android.Runtime;

namespace Android.Widget;

public partial class NumberPicker
{
    public interface IOnValueChangeListener : IJavaObject
    {
        void OnValueChange(NumberPicker picker, int oldVal, int newVal);
    }
}
