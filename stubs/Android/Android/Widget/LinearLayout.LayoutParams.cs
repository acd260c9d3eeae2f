// Stand-in for Mono.Android (no Android workload here): Android.Widget.LinearLayout.LayoutParams, a child's size, margins and weight.
using Android.Runtime;
using Android.Views;

namespace Android.Widget;

public partial class LinearLayout
{
    public new class LayoutParams : ViewGroup.MarginLayoutParams
    {
        public LayoutParams(int width, int height)
            : base(width, height)
        {
        }

        protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public float Weight { get; set; }
    }
}
