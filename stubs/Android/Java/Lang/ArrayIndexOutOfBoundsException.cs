// Stand-in for Mono.Android (no Android workload here): Java.Lang.ArrayIndexOutOfBoundsException.
namespace Java.Lang;

public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
{
    public ArrayIndexOutOfBoundsException()
    {
    }
}
