// Stand-in for Mono.Android (no Android workload here): Android.Content.IDialogInterfaceOnDismissListener.
using Android.Runtime;

namespace Android.Content;

public interface IDialogInterfaceOnDismissListener : IJavaObject
{
    void OnDismiss(IDialogInterface dialog);
}
