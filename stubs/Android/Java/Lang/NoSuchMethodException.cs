// Stand-in for Mono.Android (no Android workload here): Java.Lang.NoSuchMethodException.

namespace Java.Lang;

public class NoSuchMethodException : ReflectiveOperationException
{
    public NoSuchMethodException()
    {
    }

    public NoSuchMethodException(string message)
        : base(message)
    {
    }
}
