// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.ItemDecoration.
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public abstract class ItemDecoration : Java.Lang.Object
    {
        protected ItemDecoration()
        {
        }

        protected ItemDecoration(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
        {
            // A null outRect is ignored in this stub, unlike AndroidX, which throws.
            outRect?.Set(0, 0, 0, 0);
        }

        public virtual void OnDraw(Canvas c, RecyclerView parent, State state)
        {
        }

        public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state)
        {
        }
    }
}
