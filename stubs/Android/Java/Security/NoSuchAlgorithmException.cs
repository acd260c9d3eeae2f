// Stand-in for Mono.Android (no Android workload here): Java.Security.NoSuchAlgorithmException.

namespace Java.Security;

public class NoSuchAlgorithmException : Java.Lang.Exception
{
    public NoSuchAlgorithmException(string message)
        : base(message)
    {
    }
}
