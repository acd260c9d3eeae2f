/*
 * Lets the user reorder quick-action rows by long-press drag, up or down only, within the limits
 * CanDragFrom sets. A row it rejects gets no drag flags, and a move from or onto a rejected
 * position is refused. Accepted moves go to the adapter's MoveItem.
 */
using AndroidX.RecyclerView.Widget;
using RenvaRex.Droid.Views.Maps.Adapters;
using System;

namespace RenvaRex.Droid.Views.Maps.Utils
{
    public class QuickActionsListTouchHelperCallback(QuickActionsListAdapter adapter) : ItemTouchHelper.Callback
    {
        readonly QuickActionsListAdapter _adapter = adapter;

        /// <summary>
        /// Must be set before any drag begins, because GetMovementFlags and OnMove both call it
        /// without a null check.
        /// </summary>
        public Func<int, bool> CanDragFrom { get; set; }

        public override bool IsLongPressDragEnabled => true;
        public override bool IsItemViewSwipeEnabled => false;

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            var dragFlags = ItemTouchHelper.Up | ItemTouchHelper.Down;

            // With no drag flags, the row cannot be picked up at all.
            if (!CanDragFrom(viewHolder.AdapterPosition))
            {
                dragFlags = 0;
            }

            return MakeMovementFlags(dragFlags, 0);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder,
            RecyclerView.ViewHolder target)
        {
            // Returning false leaves both rows in place. For example, if CanDragFrom(0) is false,
            // dragging row 2 over row 0 does nothing.
            if (!CanDragFrom (viewHolder.BindingAdapterPosition) || !CanDragFrom (target.BindingAdapterPosition))
            {
                return false;
            }

            _adapter.MoveItem(viewHolder.BindingAdapterPosition, target.BindingAdapterPosition);
            return true;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // Swiping is disabled
        }
    }
}
