// Stand-in for Mono.Android (no Android workload here): Java.Lang.IllegalArgumentException.

namespace Java.Lang;

public class IllegalArgumentException : RuntimeException
{
    public IllegalArgumentException()
    {
    }

    public IllegalArgumentException(string message)
        : base(message)
    {
    }
}
