// Stand-in for Mono.Android (no Android workload here): Java.IO.InputStream.

namespace Java.IO;

public abstract class InputStream : Java.Lang.Object
{
    public abstract int Read();

    /// <summary>Reads up to b.Length bytes; -1 at the end of the stream.</summary>
    public virtual int Read(byte[] b)
    {
        var count = 0;
        while (count < b.Length)
        {
            var value = Read();
            if (value < 0)
                break;
            b[count++] = (byte)value;
        }
        return count == 0 && b.Length > 0 ? -1 : count;
    }

    public virtual void Close()
    {
    }
}
