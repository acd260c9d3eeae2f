// Stand-in for Mono.Android (no Android workload here): Android.Content.PM.ApplicationInfo.
namespace Android.Content.PM;

public class ApplicationInfo : Java.Lang.Object
{
    public Android.OS.BuildVersionCodes TargetSdkVersion => Android.OS.Build.VERSION.SdkInt;

    /// <summary>The app icon's resource id; the program has no icon here (0).</summary>
    public int Icon { get; set; }
}
