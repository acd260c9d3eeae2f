// Stand-in for Mono.Android (no Android workload here): Android.Provider.MediaStore.MediaColumns.
namespace Android.Provider;

public sealed partial class MediaStore
{
    public static class MediaColumns
    {
        public const string Data = "_data";
        public const string DateAdded = "date_added";
        public const string DateModified = "date_modified";
        public const string DateTaken = "datetaken";
        public const string IsPending = "is_pending";
        public const string MimeType = "mime_type";
        public const string Size = "_size";
    }
}
