// Stand-in for Mono.Android (no Android workload here): Android.Webkit.WebViewClient.
namespace Android.Webkit;

public class WebViewClient : Java.Lang.Object
{
    public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
}
