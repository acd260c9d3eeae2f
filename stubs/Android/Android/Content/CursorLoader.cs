// Stand-in for Mono.Android (no Android workload here): Android.Content.CursorLoader, a query run through the content resolver.
using Android.Runtime;

namespace Android.Content;

/// <summary>
/// Unlike Android's, it is no loader: nothing starts, delivers, reloads or cancels its query.
/// </summary>
public class CursorLoader : Java.Lang.Object
{
    readonly Context _context;

    public CursorLoader(Context context)
    {
        _context = context;
    }

    public CursorLoader(Context context, Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        : this(context)
    {
        Uri = uri;
        Projection = projection;
        Selection = selection;
        SelectionArgs = selectionArgs;
        SortOrder = sortOrder;
    }

    protected CursorLoader(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public Android.Net.Uri Uri { get; set; }

    public string[] Projection { get; set; }

    public string Selection { get; set; }

    public string[] SelectionArgs { get; set; }

    public string SortOrder { get; set; }

    /// <summary>The query's cursor.</summary>
    public virtual Java.Lang.Object LoadInBackground() => (Java.Lang.Object)_context.ContentResolver.Query(Uri, Projection, Selection, SelectionArgs, SortOrder);
}
