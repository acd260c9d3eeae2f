// Stand-in for Mono.Android (no Android workload here): Java.IO.File, a path on the local file system (real files: the app's cache and files folders live on disk).

namespace Java.IO;

public class File : Java.Lang.Object
{
    public static readonly string Separator = "/";

    readonly string _path;

    public File(string pathname)
    {
        _path = pathname ?? string.Empty;
    }

    public File(File parent, string child)
        : this(parent == null ? child : System.IO.Path.Combine(parent.Path, child))
    {
    }

    public File(string parent, string child)
        : this(parent == null ? child : System.IO.Path.Combine(parent, child))
    {
    }

    public string Path => _path;

    public string AbsolutePath => System.IO.Path.GetFullPath(_path);

    public string Name => System.IO.Path.GetFileName(_path);

    public string Parent => System.IO.Path.GetDirectoryName(_path);

    public bool IsDirectory => Directory.Exists(_path);

    public bool IsFile => System.IO.File.Exists(_path);

    public bool Exists() => IsFile || IsDirectory;

    public long Length() => IsFile ? new FileInfo(_path).Length : 0;

    public bool Mkdir() => Mkdirs();

    public bool Mkdirs()
    {
        if (Exists())
            return false;
        Directory.CreateDirectory(_path);
        return true;
    }

    /// <summary>
    /// A non-empty folder makes this throw IOException, where Java's delete returns false.
    /// </summary>
    public bool Delete()
    {
        if (IsFile)
            System.IO.File.Delete(_path);
        else if (IsDirectory)
            Directory.Delete(_path);
        else
            return false;
        return true;
    }

    public override string ToString() => _path;
}
