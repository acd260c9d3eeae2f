// Stand-in for Mono.Android (no Android workload here): Android.Database.CursorIndexOutOfBoundsException.
namespace Android.Database;

public class CursorIndexOutOfBoundsException : Java.Lang.Exception
{
    public CursorIndexOutOfBoundsException()
    {
    }
}
