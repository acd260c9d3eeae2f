// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Bitmap.Config, a Java enum.
using Android.Runtime;

namespace Android.Graphics;

public partial class Bitmap
{
    public sealed class Config : Java.Lang.Enum
    {
        readonly string _name;

        Config(string name)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            _name = name;
        }

        public static Config Argb8888 { get; } = new("ARGB_8888");

        public static Config Argb4444 { get; } = new("ARGB_4444");

        public override string ToString() => _name;
    }
}
