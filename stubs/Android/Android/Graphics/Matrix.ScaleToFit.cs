// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Matrix.ScaleToFit, a Java enum.
using Android.Runtime;

namespace Android.Graphics;

public partial class Matrix
{
    public sealed class ScaleToFit : Java.Lang.Enum
    {
        readonly string _name;

        ScaleToFit(string name)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            _name = name;
        }

        public static ScaleToFit Fill { get; } = new("FILL");

        public static ScaleToFit Start { get; } = new("START");

        public static ScaleToFit Center { get; } = new("CENTER");

        public static ScaleToFit End { get; } = new("END");

        public override string ToString() => _name;
    }
}
