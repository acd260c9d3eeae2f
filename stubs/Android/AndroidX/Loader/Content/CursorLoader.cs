// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Loader.Content.CursorLoader, a query run through the content resolver.
using Android.Content;

namespace AndroidX.Loader.Content;

public class CursorLoader : Java.Lang.Object
{
    private readonly Context _context;

    public CursorLoader(Context context)
    {
        _context = context;
    }

    public CursorLoader(Context context, global::Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        : this(context)
    {
        Uri = uri;
        Projection = projection;
        Selection = selection;
        SelectionArgs = selectionArgs;
        SortOrder = sortOrder;
    }

    public global::Android.Net.Uri Uri { get; set; }

    public string[] Projection { get; set; }

    public string Selection { get; set; }

    public string[] SelectionArgs { get; set; }

    public string SortOrder { get; set; }

    /// <summary>
    /// The query's cursor.
    /// </summary>
    public virtual Java.Lang.Object LoadInBackground() => (Java.Lang.Object)_context.ContentResolver.Query(Uri, Projection, Selection, SelectionArgs, SortOrder);
}
