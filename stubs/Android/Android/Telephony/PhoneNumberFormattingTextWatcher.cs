// Stand-in for Mono.Android (no Android workload here): Android.Telephony.PhoneNumberFormattingTextWatcher; it leaves the typed text as it is.
using Android.Text;

namespace Android.Telephony;

public class PhoneNumberFormattingTextWatcher : Java.Lang.Object, ITextWatcher
{
    public PhoneNumberFormattingTextWatcher()
    {
    }

    public PhoneNumberFormattingTextWatcher(string countryCode)
    {
    }

    public void AfterTextChanged(IEditable s)
    {
    }

    public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
    {
    }

    public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
    {
    }
}
