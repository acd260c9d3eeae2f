// Stand-in for Mono.Android (no Android workload here): Java.Lang.ReflectiveOperationException.

namespace Java.Lang;

public class ReflectiveOperationException : Exception
{
    public ReflectiveOperationException()
    {
    }

    public ReflectiveOperationException(string message)
        : base(message)
    {
    }
}
