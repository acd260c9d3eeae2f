// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.CoordinatorLayout.Widget.CoordinatorLayout.LayoutParams, a child's size, margins and behavior.
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.CoordinatorLayout.Widget;

public partial class CoordinatorLayout
{
    public new class LayoutParams : ViewGroup.MarginLayoutParams
    {
        public LayoutParams(int width, int height)
            : base(width, height)
        {
        }

        public LayoutParams(ViewGroup.LayoutParams source)
            : base(source)
        {
        }

        public LayoutParams(Context c, IAttributeSet attrs)
            : base(c, attrs)
        {
        }

        public Behavior Behavior { get; set; }

        public int Gravity { get; set; }

        public int AnchorId { get; set; }
    }
}
