// Stand-in for Mono.Android (no Android workload here): Java.Net.SocketException.

namespace Java.Net;

public class SocketException : Java.IO.IOException
{
    public SocketException()
    {
    }

    public SocketException(string message)
        : base(message)
    {
    }
}
