// Stand-in for Mono.Android (no Android workload here): Android.Graphics.PorterDuff.Mode, a Java enum.
using Android.Runtime;

namespace Android.Graphics;

public partial class PorterDuff
{
    public sealed class Mode : Java.Lang.Enum
    {
        readonly string _name;

        Mode(string name)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            _name = name;
        }

        public static Mode SrcIn { get; } = new("SRC_IN");

        public static Mode SrcAtop { get; } = new("SRC_ATOP");

        public static Mode Multiply { get; } = new("MULTIPLY");

        public static Mode DstOver { get; } = new("DST_OVER");

        public override string ToString() => _name;
    }
}
