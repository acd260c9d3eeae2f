// Stand-in for Mono.Android (no Android workload here): Android.Content.IDialogInterfaceOnCancelListener.
using Android.Runtime;

namespace Android.Content;

public interface IDialogInterfaceOnCancelListener : IJavaObject
{
    void OnCancel(IDialogInterface dialog);
}
