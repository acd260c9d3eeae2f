// Stand-in for Mono.Android (no Android workload here): Java.IO.FileInputStream over a real file.

namespace Java.IO;

public class FileInputStream : InputStream
{
    readonly FileStream _stream;

    public FileInputStream(File file)
        : this(file.Path)
    {
    }

    public FileInputStream(string name)
    {
        try
        {
            _stream = System.IO.File.OpenRead(name);
        }
        catch (System.IO.IOException e)
        {
            throw new FileNotFoundException(e.Message);
        }
        catch (UnauthorizedAccessException e)
        {
            throw new FileNotFoundException(e.Message);
        }
    }

    /// <summary>
    /// After Close, reads throw ObjectDisposedException here, where Java's FileInputStream throws
    /// IOException.
    /// </summary>
    public override int Read() => _stream.ReadByte();

    public override int Read(byte[] b)
    {
        var count = _stream.Read(b, 0, b.Length);
        return count == 0 && b.Length > 0 ? -1 : count;
    }

    public override void Close() => _stream.Dispose();

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            _stream.Dispose();
        base.Dispose(disposing);
    }
}
