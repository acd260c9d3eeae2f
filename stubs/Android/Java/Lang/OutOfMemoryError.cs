// Stand-in for Mono.Android (no Android workload here): Java.Lang.OutOfMemoryError.

namespace Java.Lang;

public class OutOfMemoryError : Error
{
    public OutOfMemoryError()
    {
    }

    public OutOfMemoryError(string message)
        : base(message)
    {
    }
}
