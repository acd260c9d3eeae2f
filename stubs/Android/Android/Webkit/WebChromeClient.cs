// Stand-in for Mono.Android (no Android workload here): Android.Webkit.WebChromeClient.
using Android.Views;

namespace Android.Webkit;

public partial class WebChromeClient : Java.Lang.Object
{
    public virtual void OnProgressChanged(WebView view, int newProgress)
    {
    }

    public virtual void OnShowCustomView(View view, ICustomViewCallback callback)
    {
    }

    public virtual void OnHideCustomView()
    {
    }
}
