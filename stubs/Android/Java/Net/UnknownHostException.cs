// Stand-in for Mono.Android (no Android workload here): Java.Net.UnknownHostException.

namespace Java.Net;

public class UnknownHostException : Java.IO.IOException
{
    public UnknownHostException()
    {
    }

    public UnknownHostException(string message)
        : base(message)
    {
    }
}
