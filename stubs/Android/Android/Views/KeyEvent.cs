// Stand-in for Mono.Android (no Android workload here): Android.Views.KeyEvent.

namespace Android.Views;

public class KeyEvent : Java.Lang.Object
{
}
