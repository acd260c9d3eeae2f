// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.Content.FileProvider, which shares a file by a content uri naming the authority and the file's path.
using Android.Content;

namespace AndroidX.Core.Content;

public class FileProvider : Java.Lang.Object
{
    public static global::Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        => global::Android.Net.Uri.Parse($"content://{authority}{file.AbsolutePath}");
}
