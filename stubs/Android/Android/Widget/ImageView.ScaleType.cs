// Stand-in for Mono.Android (no Android workload here): Android.Widget.ImageView.ScaleType, a Java enum.
using Android.Runtime;

namespace Android.Widget;

public partial class ImageView
{
    public sealed class ScaleType : Java.Lang.Enum
    {
        readonly string _name;

        /// <summary>
        /// Values here wrap no Java object, unlike Mono.Android's, which wrap the Java enum
        /// constants.
        /// </summary>
        ScaleType(string name)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            _name = name;
        }

        public static ScaleType Center { get; } = new("CENTER");

        public static ScaleType CenterCrop { get; } = new("CENTER_CROP");

        public static ScaleType CenterInside { get; } = new("CENTER_INSIDE");

        public static ScaleType FitCenter { get; } = new("FIT_CENTER");

        public static ScaleType FitEnd { get; } = new("FIT_END");

        public static ScaleType FitStart { get; } = new("FIT_START");

        public static ScaleType FitXy { get; } = new("FIT_XY");

        public static ScaleType Matrix { get; } = new("MATRIX");

        public override string ToString() => _name;
    }
}
