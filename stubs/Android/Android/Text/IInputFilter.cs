// Stand-in for Mono.Android (no Android workload here): Android.Text.IInputFilter, a filter on what may be typed into an EditText (filters are not run here).
using Android.Runtime;
using Java.Lang;

namespace Android.Text;

public interface IInputFilter : IJavaObject
{
    ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
}
