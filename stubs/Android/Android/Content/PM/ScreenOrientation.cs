// Stand-in for Mono.Android (no Android workload here): Android.Content.PM.ScreenOrientation.
namespace Android.Content.PM;

public enum ScreenOrientation
{
    Unspecified = -1,
    Landscape = 0,
    Portrait = 1,
}
