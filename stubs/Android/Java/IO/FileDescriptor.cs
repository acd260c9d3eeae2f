// Stand-in for Mono.Android (no Android workload here): Java.IO.FileDescriptor.
namespace Java.IO;

public sealed class FileDescriptor : Java.Lang.Object
{
    internal FileDescriptor()
    {
    }
}
