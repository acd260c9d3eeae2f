/*
 * Lets the user reorder map-mode rows by long-press drag, up or down only, with swiping turned
 * off. Each time a dragged row passes over another, both binding positions go to the adapter's
 * MoveItem.
 */
using AndroidX.RecyclerView.Widget;
using RenvaRex.Droid.Views.Maps.Adapters;

namespace RenvaRex.Droid.Views.Maps.Utils
{
    public class MapModesListTouchHelperCallback : ItemTouchHelper.Callback
    {
        readonly MapModesAdapter _adapter;

        public MapModesListTouchHelperCallback(MapModesAdapter adapter)
        {
            _adapter = adapter;
        }

        public override bool IsLongPressDragEnabled => true;
        public override bool IsItemViewSwipeEnabled => false;

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            var dragFlags = ItemTouchHelper.Up | ItemTouchHelper.Down;
            // The swipe flags are 0, so no swipe direction is allowed for any row.
            return MakeMovementFlags(dragFlags, 0);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder,
            RecyclerView.ViewHolder target)
        {
            // A negative position means the holder is not bound to an adapter item at the moment.
            // The move is skipped, but true is still returned.
            if (viewHolder.BindingAdapterPosition >= 0 && target.BindingAdapterPosition >= 0)
            {
                _adapter.MoveItem(viewHolder.BindingAdapterPosition, target.BindingAdapterPosition);
            }

            return true;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // Swiping is disabled
        }
    }
}
