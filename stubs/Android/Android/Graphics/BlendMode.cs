// Stand-in for Mono.Android (no Android workload here): Android.Graphics.BlendMode, a Java enum.
using Android.Runtime;

namespace Android.Graphics;

public sealed class BlendMode : Java.Lang.Enum
{
    readonly string _name;

    BlendMode(string name)
        : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
        _name = name;
    }

    public static BlendMode SrcAtop { get; } = new("SRC_ATOP");

    public override string ToString() => _name;
}
