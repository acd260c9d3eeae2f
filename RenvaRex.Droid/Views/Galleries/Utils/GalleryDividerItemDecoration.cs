/*
 * Adds spacing around gallery and media items in a RecyclerView, leaving every other row without
 * any. GetItemOffsets asks ShouldDecorate whether the child's view holder is one of the listed
 * kinds, and only then sets the margins.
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
    public class GalleryDividerItemDecoration : RecyclerView.ItemDecoration
    {
        public GalleryDividerItemDecoration()
        {
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // The base call resets the offsets, so views that are not decorated get no space at
            // all.
            base.GetItemOffsets(outRect, view, parent, state);

            if (!ShouldDecorate(view, parent))
            {
                return;
            }

            // Top stays 0. Two items side by side are separated by 2 + 2 = 4 dp, which matches the
            // 4 dp below each item.
            outRect.Bottom = 4.Dp2Pixel();
            outRect.Right = 2.Dp2Pixel();
            outRect.Left = 2.Dp2Pixel();
        }

        private bool ShouldDecorate(View child, RecyclerView parent)
        {
            // The view holder type decides, not the adapter position; a view holder of any other
            // type returns false.
            RecyclerView.ViewHolder viewHolder = parent.GetChildViewHolder(child);
            return viewHolder is GalleryListItemViewHolder ||
                   viewHolder is EntityMediaListItemViewHolder ||
                   viewHolder is AddMediaListItemViewHolder ||
                   viewHolder is RenvaRex.Droid.Lists.ViewHolders.Medias.MediaPickerListItemViewHolder;
        }
    }
}
