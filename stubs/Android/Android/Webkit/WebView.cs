// Stand-in for Mono.Android (no Android workload here): Android.Webkit.WebView; no page is loaded here.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Webkit;

public class WebView : Android.Views.ViewGroup
{
    public WebView(Context context)
        : base(context)
    {
    }

    public WebView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    protected WebView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public string Title { get; }
}
