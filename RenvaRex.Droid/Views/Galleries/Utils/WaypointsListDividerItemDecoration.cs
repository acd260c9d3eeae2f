/*
 * Gives waypoint and media rows in a RecyclerView left, right and bottom spacing through
 * GetItemOffsets. Each child view is looked up by its view holder, and only the listed view holder
 * kinds are spaced.
 */
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using RenvaRex.Droid.Views.CommunityFeedback.ViewHolders;
using RenvaRex.Droid.Views.Galleries.ViewHolders;
using RenvaRex.Droid.Utilities.Extensions;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace RenvaRex.Droid.Views.Galleries.Utils
{
    public class WaypointsListDividerItemDecoration : RecyclerView.ItemDecoration
    {
        public WaypointsListDividerItemDecoration()
        {
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // Starts from the base result, which is all zeros, so rows that are not decorated keep
            // no margin.
            base.GetItemOffsets(outRect, view, parent, state);

            if (!ShouldDecorate(view, parent))
            {
                return;
            }

            // Values are given in dp and converted with Dp2Pixel. Neighbours in a row end up 2 + 2
            // = 4 dp apart.
            outRect.Bottom = 4.Dp2Pixel();
            outRect.Right = 2.Dp2Pixel();
            outRect.Left = 2.Dp2Pixel();
        }

        private bool ShouldDecorate(View child, RecyclerView parent)
        {
            // Views whose holder matches none of these four types return false and keep zero
            // offsets.
            RecyclerView.ViewHolder viewHolder = parent.GetChildViewHolder(child);
            return viewHolder is WaypointsListItemViewHolder ||
                   viewHolder is EntityMediaListItemViewHolder ||
                   viewHolder is AddMediaListItemViewHolder ||
                   viewHolder is RenvaRex.Droid.Lists.ViewHolders.Medias.MediaPickerListItemViewHolder;
        }
    }
}
