// Stand-in for Mono.Android (no Android workload here): Android.Views.Autofill.AutofillManager; the code imports this namespace but calls nothing in it.

namespace Android.Views.Autofill;

public sealed class AutofillManager : Java.Lang.Object
{
    AutofillManager()
    {
    }
}
