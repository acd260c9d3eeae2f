// Stand-in for Mono.Android (no Android workload here): Java.IO.FileNotFoundException.

namespace Java.IO;

public class FileNotFoundException : IOException
{
    public FileNotFoundException()
    {
    }

    public FileNotFoundException(string message)
        : base(message)
    {
    }
}
