// Stand-in for Mono.Android (no Android workload here): Android.Widget.FrameLayout.LayoutParams, a child's size and margins.
using Android.Runtime;
using Android.Views;

namespace Android.Widget;

public partial class FrameLayout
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
    }
}
