// Stand-in for Mono.Android (no Android workload here): Android.Text.ITextWatcher, told when a TextView's text changes.
using Java.Lang;

namespace Android.Text;

public interface ITextWatcher : Android.Runtime.IJavaObject
{
    void BeforeTextChanged(ICharSequence s, int start, int count, int after);

    void OnTextChanged(ICharSequence s, int start, int before, int count);

    void AfterTextChanged(IEditable s);
}
