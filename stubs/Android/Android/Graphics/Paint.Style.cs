// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Paint.Style, a Java enum.
using Android.Runtime;

namespace Android.Graphics;

public partial class Paint
{
    public sealed class Style : Java.Lang.Enum
    {
        readonly string _name;

        Style(string name)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            _name = name;
        }

        public static Style Fill { get; } = new("FILL");

        public static Style Stroke { get; } = new("STROKE");

        public override string ToString() => _name;
    }
}
