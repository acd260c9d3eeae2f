// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Paint.Cap, a Java enum.
using Android.Runtime;

namespace Android.Graphics;

public partial class Paint
{
    public sealed class Cap : Java.Lang.Enum
    {
        readonly string _name;

        Cap(string name)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            _name = name;
        }

        public static Cap Round { get; } = new("ROUND");

        public override string ToString() => _name;
    }
}
