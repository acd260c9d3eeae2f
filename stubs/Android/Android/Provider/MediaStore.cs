// Stand-in for Mono.Android (no Android workload here): Android.Provider.MediaStore; its images uris are answered by the stand-in media provider (Android.Provider.MediaProvider).
namespace Android.Provider;

public sealed partial class MediaStore : Java.Lang.Object
{
    public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
    public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
    public const string ExtraOutput = "output";
    public const string ExtraDurationLimit = "android.intent.extra.durationLimit";

    public static Android.Net.Uri SetRequireOriginal(Android.Net.Uri uri) => uri;
}
