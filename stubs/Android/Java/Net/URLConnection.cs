// Stand-in for Mono.Android (no Android workload here): Java.Net.URLConnection; no connection is made, so its stream is empty.

namespace Java.Net;

public class URLConnection : Java.Lang.Object
{
    internal URLConnection(URL url)
    {
        Url = url;
    }

    public URL Url { get; }

    public Stream InputStream => Stream.Null;
}
