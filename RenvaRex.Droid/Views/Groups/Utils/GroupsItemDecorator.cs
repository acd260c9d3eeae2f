/*
 * Spaces items in a grid-laid-out groups list, giving every item the same offsets whatever its
 * position.
 */
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using RenvaRex.Droid.Utilities.Extensions;
using AndroidXRecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace RenvaRex.Droid.Views.Groups.Utils
{
    public class GroupsItemDecorator : RecyclerView.ItemDecoration
    {
        public override void GetItemOffsets(Rect outRect, View view, AndroidXRecyclerView parent, AndroidXRecyclerView.State state)
        {
            var index = ((GridLayoutManager.LayoutParams)view.LayoutParameters);
            // Each item has 8dp on the left and right, so neighbouring columns sit 16dp apart; top
            // is 0 and bottom is 20dp, so rows are 20dp apart.
            outRect.Left = 8.Dp2Pixel();
            outRect.Top = 0;
            outRect.Right = 8.Dp2Pixel();
            outRect.Bottom = 20.Dp2Pixel();
        }
    }
}
