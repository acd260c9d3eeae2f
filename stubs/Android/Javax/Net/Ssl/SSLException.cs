// Stand-in for Mono.Android (no Android workload here): Javax.Net.Ssl.SSLException.

namespace Javax.Net.Ssl;

public class SSLException : Java.IO.IOException
{
    public SSLException(string message)
        : base(message)
    {
    }
}
