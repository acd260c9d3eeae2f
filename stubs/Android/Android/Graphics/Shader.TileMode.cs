// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Shader.TileMode, a Java enum.
using Android.Runtime;

namespace Android.Graphics;

public partial class Shader
{
    public sealed class TileMode : Java.Lang.Enum
    {
        readonly string _name;

        TileMode(string name)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            _name = name;
        }

        public static TileMode Clamp { get; } = new("CLAMP");

        public override string ToString() => _name;
    }
}
