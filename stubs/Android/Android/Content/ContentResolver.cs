// Stand-in for Mono.Android (no Android workload here): Android.Content.ContentResolver. Only the media provider's images are here (Android.Provider.MediaProvider, a folder that a run names): other queries find no rows (an empty cursor), inserts are refused (null), and updates and deletes change no row, and file:// uris and the images' content uris open (as real files).
using Android.Database;
using Android.OS;
using Android.Provider;

namespace Android.Content;

public class ContentResolver : Java.Lang.Object
{
    internal ContentResolver()
    {
    }

    public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => MediaProvider.Query(uri, projection, selection, selectionArgs, sortOrder) ?? new EmptyCursor(projection);

    public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values) => null;

    /// <summary>No provider holds rows that can be changed here, so no row is updated.</summary>
    public int Update(Android.Net.Uri uri, ContentValues values, string where, string[] selectionArgs) => 0;

    /// <summary>No provider holds rows that can be deleted here, so no row is deleted.</summary>
    public int Delete(Android.Net.Uri url, string where, string[] selectionArgs) => 0;

    /// <summary>The MIME type of a content uri; no provider knows it here.</summary>
    public string GetType(Android.Net.Uri url) => null;

    public Stream OpenInputStream(Android.Net.Uri uri) => IsFile(uri) ? File.OpenRead(uri.Path) : MediaProvider.PathOf(uri) is { } path ? File.OpenRead(path) : null;

    public ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode)
        => IsFile(uri) ? new ParcelFileDescriptor(mode.Contains('w') ? File.Open(uri.Path, FileMode.OpenOrCreate, FileAccess.ReadWrite) : File.OpenRead(uri.Path)) : null;

    static bool IsFile(Android.Net.Uri uri) => uri?.Scheme == "file";
}
