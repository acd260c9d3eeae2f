// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Insets.

namespace Android.Graphics;

public sealed class Insets : Java.Lang.Object
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public static Insets None { get; } = new();
}
