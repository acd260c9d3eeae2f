/*
 * Gives each RecyclerView item the same fixed pixel offsets on its left, top, right and bottom
 * sides. The offsets are set once, through either constructor, and then reused for every item.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Controls.Decorators
{
    public class MarginDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _marginLeftInPx;
        private readonly int _marginTopInPx;
        private readonly int _marginRightInPx;
        private readonly int _marginBottomInPx;

        public MarginDecoration(int marginInPx) : this(marginInPx, marginInPx, marginInPx, marginInPx)
        {
        }

        public MarginDecoration(int marginLeftInPx, int marginTopInPx, int marginRightInPx, int marginBottomInPx)
        {
            _marginLeftInPx = marginLeftInPx;
            _marginTopInPx = marginTopInPx;
            _marginRightInPx = marginRightInPx;
            _marginBottomInPx = marginBottomInPx;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            // Set replaces whatever the base call wrote. Offsets apply to each item separately, so
            // with a single margin of 8 two stacked items end up 16 px apart.
            outRect.Set(_marginLeftInPx, _marginTopInPx, _marginRightInPx, _marginBottomInPx);
        }
    }
}
