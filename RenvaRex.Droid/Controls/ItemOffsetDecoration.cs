/*
 * Gives every RecyclerView item the same padding on all four sides.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Controls
{
    public class ItemOffsetDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _itemOffset;

        public ItemOffsetDecoration(int itemOffset)
        {
            _itemOffset = itemOffset;
        }

        /// <summary>
        /// Converts a dimension resource to whole pixels before it is stored.
        /// </summary>
        public ItemOffsetDecoration(Context context, int itemOffsetId)
            : this(context.Resources.GetDimensionPixelSize(itemOffsetId))
        {
        }

        /// <summary>
        /// Each item gets the full offset on every side, so neighbouring items end up twice the
        /// offset apart.
        /// </summary>
        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            outRect.Set(_itemOffset, _itemOffset, _itemOffset, _itemOffset);
        }
    }
}
