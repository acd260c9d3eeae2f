// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView, a list view that keeps its adapter, layout manager, decorations and scroll listeners (nothing is laid out or drawn).
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView : ViewGroup
{
    public const int NoPosition = -1;
    public const int Horizontal = 0;
    public const int Vertical = 1;
    public const int ScrollStateIdle = 0;
    public const int ScrollStateDragging = 1;
    public const int ScrollStateSettling = 2;

    readonly List<OnScrollListener> _scrollListeners = new();
    readonly List<ItemDecoration> _decorations = new();
    Adapter _adapter;
    LayoutManager _layoutManager;
    RecycledViewPool _pool;
    ItemAnimator _itemAnimator;

    public RecyclerView(Context context)
        : base(context)
    {
    }

    public RecyclerView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public RecyclerView(Context context, IAttributeSet attrs, int defStyle)
        : base(context, attrs, defStyle)
    {
    }

    protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public bool HasFixedSize { get; set; }

    public int ScrollState { get; private set; }

    public int ItemDecorationCount => _decorations.Count;

    public virtual Adapter GetAdapter() => _adapter;

    /// <summary>The adapter is told it is attached (OnAttachedToRecyclerView); a replaced adapter that it is detached.</summary>
    public virtual void SetAdapter(Adapter adapter)
    {
        if (_adapter == adapter)
            return;
        _adapter?.OnDetachedFromRecyclerView(this);
        _adapter = adapter;
        adapter?.OnAttachedToRecyclerView(this);
    }

    public virtual LayoutManager GetLayoutManager() => _layoutManager;

    public virtual void SetLayoutManager(LayoutManager layout)
    {
        _layoutManager = layout;
        if (layout != null)
            layout.RecyclerView = this;
    }

    public virtual ItemAnimator GetItemAnimator() => _itemAnimator;

    public virtual void SetItemAnimator(ItemAnimator animator)
    {
        _itemAnimator = animator;
    }

    public virtual RecycledViewPool GetRecycledViewPool() => _pool ??= new RecycledViewPool();

    public virtual void SetRecycledViewPool(RecycledViewPool pool)
    {
        _pool = pool;
    }

    public virtual void SetItemViewCacheSize(int size)
    {
    }

    public virtual void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);

    public virtual void RemoveItemDecoration(ItemDecoration decor) => _decorations.Remove(decor);

    public virtual ItemDecoration GetItemDecorationAt(int index) => _decorations[index];

    public virtual void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);

    public virtual void RemoveOnScrollListener(OnScrollListener listener) => _scrollListeners.Remove(listener);

    public virtual void ClearOnScrollListeners() => _scrollListeners.Clear();

    /// <summary>Tells the scroll listeners that the view scrolled by (dx, dy), as a drag or fling would.</summary>
    public virtual void ScrollBy(int x, int y)
    {
        OnScrolled(x, y);
        foreach (var listener in _scrollListeners.ToList())
            listener.OnScrolled(this, x, y);
    }

    public virtual void OnScrolled(int dx, int dy)
    {
    }

    /// <summary>Sets ScrollState and tells the scroll listeners, as a drag, fling or settle would.</summary>
    public void DispatchScrollStateChanged(int state)
    {
        ScrollState = state;
        OnScrollStateChanged(state);
        foreach (var listener in _scrollListeners.ToList())
            listener.OnScrollStateChanged(this, state);
    }

    public virtual void OnScrollStateChanged(int state)
    {
    }

    public virtual void ScrollToPosition(int position)
    {
    }

    public virtual void SmoothScrollToPosition(int position)
    {
    }

    public virtual void SmoothScrollBy(int dx, int dy)
    {
    }

    public virtual int ComputeVerticalScrollOffset() => 0;

    public virtual int ComputeHorizontalScrollOffset() => 0;

    /// <summary>The holder whose ItemView the view is, or null.</summary>
    public virtual ViewHolder GetChildViewHolder(View child) => ViewHolder.Of(child);

    public virtual int GetChildAdapterPosition(View child) => ViewHolder.Of(child)?.AdapterPosition ?? NoPosition;

    /// <summary>Null: nothing is laid out here, so no holder is on screen.</summary>
    public virtual ViewHolder FindViewHolderForAdapterPosition(int position) => null;

    public virtual ViewHolder FindViewHolderForLayoutPosition(int position) => null;
}
