// Stand-in for Mono.Android (no Android workload here): Android.Views.InputMethods.InputMethodManager; there is no soft keyboard here, so showing and hiding it does nothing.
using Android.OS;

namespace Android.Views.InputMethods;

public sealed class InputMethodManager : Java.Lang.Object
{
    internal InputMethodManager()
    {
    }

    public bool ShowSoftInput(View view, ShowFlags flags) => false;

    public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => false;
}
