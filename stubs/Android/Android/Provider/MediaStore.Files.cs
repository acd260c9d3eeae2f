// Stand-in for Mono.Android (no Android workload here): Android.Provider.MediaStore.Files.
namespace Android.Provider;

public sealed partial class MediaStore
{
    public sealed class Files : Java.Lang.Object
    {
        public static Android.Net.Uri GetContentUri(string volumeName) => Android.Net.Uri.Parse("content://media/" + volumeName + "/file");

        public static class InterfaceConsts
        {
            public const string MediaType = "media_type";
        }
    }
}
