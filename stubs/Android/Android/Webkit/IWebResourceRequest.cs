// Stand-in for Mono.Android (no Android workload here): Android.Webkit.IWebResourceRequest.
using Android.Runtime;

namespace Android.Webkit;

public interface IWebResourceRequest : IJavaObject
{
    Android.Net.Uri Url { get; }
}
