// Stand-in for Mono.Android (no Android workload here): Android.OS.ParcelFileDescriptor, an open file of a content uri (a real file stream).
namespace Android.OS;

public partial class ParcelFileDescriptor : Java.Lang.Object
{
    internal ParcelFileDescriptor(Stream stream)
    {
        Stream = stream;
    }

    internal Stream Stream { get; }

    public Java.IO.FileDescriptor FileDescriptor { get; } = new Java.IO.FileDescriptor();

    public void Close() => Stream.Dispose();

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            Stream.Dispose();
        base.Dispose(disposing);
    }
}
