// Stand-in for Mono.Android (no Android workload here): Android.Webkit.MimeTypeMap; no MIME table is loaded here, so no type is known.
namespace Android.Webkit;

public class MimeTypeMap : Java.Lang.Object
{
    MimeTypeMap()
    {
    }

    public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

    public string GetMimeTypeFromExtension(string extension) => null;
}
