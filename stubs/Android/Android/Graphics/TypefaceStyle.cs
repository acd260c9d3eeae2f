// Stand-in for Mono.Android (no Android workload here): Android.Graphics.TypefaceStyle.

namespace Android.Graphics;

public enum TypefaceStyle
{
    Normal = 0,
    Bold = 1,
}
