// Stand-in for Mono.Android (no Android workload here): Android.Content.IDialogInterfaceOnClickListener.
using Android.Runtime;

namespace Android.Content;

public interface IDialogInterfaceOnClickListener : IJavaObject
{
    void OnClick(IDialogInterface dialog, int which);
}
