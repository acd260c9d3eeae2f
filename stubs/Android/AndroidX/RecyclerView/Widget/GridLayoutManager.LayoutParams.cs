// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.GridLayoutManager.LayoutParams.
using Android.Views;

namespace AndroidX.RecyclerView.Widget;

public partial class GridLayoutManager
{
    public class LayoutParams : RecyclerView.LayoutParams
    {
        public LayoutParams(int width, int height)
            : base(width, height)
        {
        }

        public LayoutParams(ViewGroup.LayoutParams source)
            : base(source)
        {
        }

        /// <summary>
        /// Settable in this stub; in AndroidX the layout fills in the span index and size.
        /// </summary>
        public int SpanIndex { get; set; }

        public int SpanSize { get; set; } = 1;
    }
}
