// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.ItemTouchHelper, which keeps its callback and list (no touches arrive here).
namespace AndroidX.RecyclerView.Widget;

public partial class ItemTouchHelper : RecyclerView.ItemDecoration
{
    public const int Up = 1;
    public const int Down = 2;
    public const int Left = 4;
    public const int Right = 8;
    public const int Start = 16;
    public const int End = 32;
    public const int ActionStateIdle = 0;
    public const int ActionStateSwipe = 1;
    public const int ActionStateDrag = 2;

    public ItemTouchHelper(Callback callback)
    {
        TouchCallback = callback;
    }

    internal Callback TouchCallback { get; }

    internal RecyclerView RecyclerView { get; private set; }

    public virtual void AttachToRecyclerView(RecyclerView recyclerView)
    {
        RecyclerView?.RemoveItemDecoration(this);
        RecyclerView = recyclerView;
        recyclerView?.AddItemDecoration(this);
    }

    /// <summary>
    /// Starts nothing in this stub; AndroidX begins dragging the holder when the callback allows
    /// it.
    /// </summary>
    public virtual void StartDrag(RecyclerView.ViewHolder viewHolder)
    {
    }

    public virtual void StartSwipe(RecyclerView.ViewHolder viewHolder)
    {
    }
}
