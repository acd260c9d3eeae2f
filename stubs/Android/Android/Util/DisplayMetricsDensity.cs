// Stand-in for Mono.Android (no Android workload here): Android.Util.DisplayMetricsDensity.
namespace Android.Util;

public enum DisplayMetricsDensity
{
    Low = 120,
    Medium = 160,
    High = 240,
    Xhigh = 320,
    Xxhigh = 480,
    D560 = 560,
    Xxxhigh = 640,
}
