// Stand-in for Mono.Android (no Android workload here): Java.Net.MalformedURLException.

namespace Java.Net;

public class MalformedURLException : Java.IO.IOException
{
    public MalformedURLException(string message)
        : base(message)
    {
    }
}
