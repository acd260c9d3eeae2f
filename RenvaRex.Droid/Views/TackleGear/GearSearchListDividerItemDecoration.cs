/*
 * Sets the divider's left margin per row of the gear search list: rows for recently used gear or
 * recently used search terms get 64dp, and every other row gets 120dp.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Droid.Controls.FAList.Utils;
using RenvaRex.Droid.Utilities.Extensions;
using RenvaRex.Droid.Views.Searches.Utils;
using RenvaRex.Droid.Views.TackleGear.Utils;

namespace RenvaRex.Droid.Views.TackleGear
{
    public class GearSearchListDividerItemDecoration : FAListDividerItemDecoration
    {
        /// <summary>
        /// Each constructor only forwards its arguments to the base divider decoration.
        /// </summary>
        public GearSearchListDividerItemDecoration(Context context) : base(context) { }
        public GearSearchListDividerItemDecoration(Drawable divider) : base(divider) { }
        public GearSearchListDividerItemDecoration(Context context, Func<RecyclerView.ViewHolder, bool> shouldDecorate) : base(context, shouldDecorate) { }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // The base offsets are applied first, and the margin is chosen after that.
            base.GetItemOffsets(outRect, view, parent, state);
            var itemViewHolder = parent.GetChildViewHolder(view);
            // MarginLeft is a single property on the decoration, so each call overwrites the value
            // left by the previous row.
            if (itemViewHolder is RecentlyUsedTackleGearViewHolder || itemViewHolder is RecentlyUsedSearchTermViewHolder)
                MarginLeft = 64.Dp2Pixel();
            else MarginLeft = 120.Dp2Pixel();

        }
    }
}
