// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Drawables.GradientDrawable.Orientation, a Java enum.
using Android.Runtime;

namespace Android.Graphics.Drawables;

public partial class GradientDrawable
{
    public sealed class Orientation : Java.Lang.Enum
    {
        readonly string _name;

        Orientation(string name)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            _name = name;
        }

        public static Orientation TopBottom { get; } = new("TOP_BOTTOM");

        public override string ToString() => _name;
    }
}
