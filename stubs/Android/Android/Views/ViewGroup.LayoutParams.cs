// Stand-in for Mono.Android (no Android workload here): Android.Views.ViewGroup.LayoutParams, a child's size that remembers what is set.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views;

public abstract partial class ViewGroup
{
    public class LayoutParams : Java.Lang.Object
    {
        public const int MatchParent = -1;

        public const int WrapContent = -2;

        public LayoutParams(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Unlike Android, which throws on a null source, this stub turns a null source into a size
        /// of 0 by 0.
        /// </summary>
        public LayoutParams(LayoutParams source)
            : this(source?.Width ?? 0, source?.Height ?? 0)
        {
        }

        /// <summary>
        /// This constructor is empty here, so Width and Height stay 0, while Android reads them
        /// from the layout attributes.
        /// </summary>
        public LayoutParams(Context c, IAttributeSet attrs)
        {
        }

        protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
