// Stand-in for Mono.Android (no Android workload here): Java.Lang.NoSuchFieldException.

namespace Java.Lang;

public class NoSuchFieldException : ReflectiveOperationException
{
    public NoSuchFieldException()
    {
    }

    public NoSuchFieldException(string message)
        : base(message)
    {
    }
}
