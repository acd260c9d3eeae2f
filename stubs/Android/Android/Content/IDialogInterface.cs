// Stand-in for Mono.Android (no Android workload here): Android.Content.IDialogInterface.
using Android.Runtime;

namespace Android.Content;

public interface IDialogInterface : IJavaObject
{
    void Cancel();

    void Dismiss();
}
