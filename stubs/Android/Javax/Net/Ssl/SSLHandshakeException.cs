// Stand-in for Mono.Android (no Android workload here): Javax.Net.Ssl.SSLHandshakeException.

namespace Javax.Net.Ssl;

public class SSLHandshakeException : SSLException
{
    public SSLHandshakeException(string message)
        : base(message)
    {
    }
}
