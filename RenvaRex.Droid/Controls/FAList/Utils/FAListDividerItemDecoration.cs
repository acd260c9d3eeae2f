/*
 * Reserves a bottom gap under each eligible row in GetItemOffsets, then paints the divider into
 * that gap in OnDraw. Both passes use the same ShouldDecorate test, so space is reserved only
 * where a line is drawn.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Controls.FAList.Utils
{
    /// <summary>
    /// Draws a divider under each row whose view holder is an IDividedViewHolder, except the last
    /// row, rows that ask to be left alone and rows the shouldDecorate filter refuses. The divider
    /// starts MarginLeft pixels from the list's left edge.
    /// </summary>
    public class FAListDividerItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly Drawable _divider;
        /// <summary>
        /// When null, every IDividedViewHolder row that passes the other checks is decorated.
        /// </summary>
        private readonly Func<RecyclerView.ViewHolder, bool> _shouldDecorate;

        public int MarginLeft { get; set; }

        /// <summary>
        /// Uses the app's divider drawable with no extra filter.
        /// </summary>
        public FAListDividerItemDecoration(Context context) : this(context, null)
        {
        }

        public FAListDividerItemDecoration(Drawable divider)
        {
            _divider = divider;
        }

        public FAListDividerItemDecoration(Context context, Func<RecyclerView.ViewHolder, bool> shouldDecorate)
            : this(ContextCompat.GetDrawable(context, Resource.Drawable.fa_list_divider))
        {
            _shouldDecorate = shouldDecorate;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            if (ShouldDecorate(view, parent))
            {
                // The gap is reserved even when _divider is null, because DividerHeight is never
                // below 1.
                outRect.Bottom = DividerHeight;
            }
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            if (_divider == null)
            {
                return;
            }

            var right = parent.Width - parent.PaddingRight;
            for (var i = 0; i < parent.ChildCount; i++)
            {
                var child = parent.GetChildAt(i);
                if (!ShouldDecorate(child, parent))
                {
                    continue;
                }

                var top = child.Bottom;
                // The line fills the gap that GetItemOffsets reserved directly under the child,
                // from the left padding plus MarginLeft to the right padding edge.
                _divider.SetBounds(parent.PaddingLeft + MarginLeft, top, right, top + DividerHeight);
                _divider.Draw(c);
            }
        }

        /// <summary>
        /// Clamped to at least 1 pixel, so a drawable reporting 0 or -1 (no intrinsic height) still
        /// gives a 1-pixel line.
        /// </summary>
        private int DividerHeight => Math.Max(_divider?.IntrinsicHeight ?? 0, 1);

        private bool ShouldDecorate(View view, RecyclerView parent)
        {
            var holder = parent.GetChildViewHolder(view);
            if (!(holder is IDividedViewHolder)
                || (holder is IConfigurableDividedViewHolder configurable && configurable.AvoidItemDecoration)
                || (_shouldDecorate != null && !_shouldDecorate(holder)))
            {
                return false;
            }

            // A view being removed has NoPosition and gets no divider. With 5 items, positions 0
            // to 3 are decorated and position 4, the last, is not.
            var position = parent.GetChildAdapterPosition(view);
            var count = parent.GetAdapter()?.ItemCount ?? 0;
            return position != RecyclerView.NoPosition && position < count - 1;
        }
    }
}
