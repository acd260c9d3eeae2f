// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Bitmap.CompressFormat.
using Android.Runtime;

namespace Android.Graphics;

public sealed partial class Bitmap
{
    public sealed class CompressFormat : Java.Lang.Enum
    {
        CompressFormat(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        /// <summary>
        /// Neither value wraps a Java object, unlike the real enum.
        /// </summary>
        public static CompressFormat Jpeg { get; } = new(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);

        public static CompressFormat Png { get; } = new(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
    }
}
