// Stand-in for Mono.Android (no Android workload here): Java.Lang.IllegalStateException.

namespace Java.Lang;

public class IllegalStateException : RuntimeException
{
    public IllegalStateException()
    {
    }

    public IllegalStateException(string message)
        : base(message)
    {
    }
}
