// Stand-in for Mono.Android (no Android workload here): Android.Graphics.PaintFlags.

namespace Android.Graphics;

[Flags]
public enum PaintFlags
{
    AntiAlias = 1,
    StrikeThruText = 16,
}
