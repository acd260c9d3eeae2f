// Stand-in for Mono.Android (no Android workload here): Android.Provider.MediaStore.Video.
namespace Android.Provider;

public sealed partial class MediaStore
{
    public sealed class Video : Java.Lang.Object
    {
        public sealed class Media : Java.Lang.Object
        {
            public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/video/media");

            public static class InterfaceConsts
            {
                public const string BucketDisplayName = "bucket_display_name";
                public const string DateAdded = "date_added";
                public const string Id = "_id";
                public const string MimeType = "mime_type";
            }
        }
    }
}
