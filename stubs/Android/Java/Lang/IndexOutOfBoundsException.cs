// Stand-in for Mono.Android (no Android workload here): Java.Lang.IndexOutOfBoundsException.
namespace Java.Lang;

public class IndexOutOfBoundsException : RuntimeException
{
    public IndexOutOfBoundsException()
    {
    }
}
