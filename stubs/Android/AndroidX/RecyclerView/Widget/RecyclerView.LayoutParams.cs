// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams.
using Android.Runtime;
using Android.Views;

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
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

        protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Both positions are always NoPosition in this stub; AndroidX reads them from the bound
        /// holder.
        /// </summary>
        public int ViewAdapterPosition => NoPosition;

        public int ViewLayoutPosition => NoPosition;
    }
}
