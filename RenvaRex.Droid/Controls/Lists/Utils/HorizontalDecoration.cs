/*
 * Adds the same horizontal gap to both the left and right sides of every RecyclerView item, with
 * no vertical offset.
 */
using Android.Annotation;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Controls.Lists.Utils
{
    public class HorizontalDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _marginInPx;

        public HorizontalDecoration(int marginInPx)
        {
            _marginInPx = marginInPx;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);

            // Overwrites whatever the base call set; with a margin of 8 px, two neighbouring items
            // end up 16 px apart.
            outRect.Set(_marginInPx, 0, _marginInPx, 0);
        }
    }
}
