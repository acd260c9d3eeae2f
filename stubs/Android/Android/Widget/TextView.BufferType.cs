// Stand-in for Mono.Android (no Android workload here): Android.Widget.TextView.BufferType, a Java enum.
using Android.Runtime;

namespace Android.Widget;

public partial class TextView
{
    public sealed class BufferType : Java.Lang.Enum
    {
        BufferType()
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
        }

        public static BufferType Normal { get; } = new();

        public static BufferType Spannable { get; } = new();
    }
}
