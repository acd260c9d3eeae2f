// Stand-in for Mono.Android (no Android workload here): Android.Content.ContentUris.
namespace Android.Content;

public class ContentUris : Java.Lang.Object
{
    public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id) => Android.Net.Uri.WithAppendedPath(contentUri, id.ToString());
}
