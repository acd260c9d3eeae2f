// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Path.Direction, a Java enum.
using Android.Runtime;

namespace Android.Graphics;

public partial class Path
{
    public sealed class Direction : Java.Lang.Enum
    {
        readonly string _name;

        Direction(string name)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            _name = name;
        }

        public static Direction Cw { get; } = new("CW");

        public override string ToString() => _name;
    }
}
