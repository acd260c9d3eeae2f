// Stand-in for Mono.Android (no Android workload here): Android.Views.ViewGroup.MarginLayoutParams, a child's size and margins.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views;

public abstract partial class ViewGroup
{
    public class MarginLayoutParams : LayoutParams
    {
        public MarginLayoutParams(int width, int height)
            : base(width, height)
        {
        }

        public MarginLayoutParams(LayoutParams source)
            : base(source)
        {
            if (source is MarginLayoutParams margins)
                SetMargins(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
        }

        public MarginLayoutParams(Context c, IAttributeSet attrs)
            : base(c, attrs)
        {
        }

        protected MarginLayoutParams(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public int LeftMargin { get; set; }

        public int TopMargin { get; set; }

        public int RightMargin { get; set; }

        public int BottomMargin { get; set; }

        /// <summary>
        /// In this stub the start margin is just LeftMargin, while Android keeps a separate start
        /// margin and resolves it by layout direction.
        /// </summary>
        public int MarginStart
        {
            get => LeftMargin;
            set => LeftMargin = value;
        }

        public void SetMargins(int left, int top, int right, int bottom)
        {
            LeftMargin = left;
            TopMargin = top;
            RightMargin = right;
            BottomMargin = bottom;
        }
    }
}
