// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.ItemTouchHelper.Callback.
namespace AndroidX.RecyclerView.Widget;

public partial class ItemTouchHelper
{
    public abstract class Callback : Java.Lang.Object
    {
        const int DirectionFlag = 8;

        public virtual bool IsLongPressDragEnabled => true;

        public virtual bool IsItemViewSwipeEnabled => true;

        public static int MakeMovementFlags(int dragFlags, int swipeFlags)
            => MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);

        public static int MakeFlag(int actionState, int directions) => directions << (actionState * DirectionFlag);

        public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);

        public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);

        public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

        public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
        {
        }

        /// <summary>
        /// Does nothing in this stub; AndroidX resets the view's translation and elevation.
        /// </summary>
        public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
        }
    }
}
