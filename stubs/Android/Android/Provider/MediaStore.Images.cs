// Stand-in for Mono.Android (no Android workload here): Android.Provider.MediaStore.Images.
namespace Android.Provider;

public sealed partial class MediaStore
{
    public sealed class Images : Java.Lang.Object
    {
        public sealed class Media : Java.Lang.Object
        {
            public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");

            public static class InterfaceConsts
            {
                public const string BucketDisplayName = "bucket_display_name";
                public const string Data = "_data";
                public const string DateAdded = "date_added";
                public const string Height = "height";
                public const string Id = "_id";
                public const string MimeType = "mime_type";
                public const string Orientation = "orientation";
                public const string Width = "width";
            }
        }
    }
}
