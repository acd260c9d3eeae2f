// Stand-in for Mono.Android (no Android workload here): Android.Webkit.WebChromeClient.ICustomViewCallback.
using Android.Runtime;

namespace Android.Webkit;

public partial class WebChromeClient
{
    public interface ICustomViewCallback : IJavaObject
    {
        void OnCustomViewHidden();
    }
}
