// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.LinearLayoutManager; with nothing laid out, no position is visible.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget;

public class LinearLayoutManager : RecyclerView.LayoutManager
{
    public const int Horizontal = RecyclerView.Horizontal;
    public const int Vertical = RecyclerView.Vertical;
    public const int InvalidOffset = int.MinValue;

    public LinearLayoutManager(Context context)
        : this(context, Vertical, false)
    {
    }

    public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
    {
        Orientation = orientation;
        ReverseLayout = reverseLayout;
    }

    /// <summary>
    /// The attributes are ignored, so orientation stays vertical and the layout is not reversed;
    /// AndroidX reads them.
    /// </summary>
    public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : this(context)
    {
    }

    protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public virtual int Orientation { get; set; }

    public virtual bool ReverseLayout { get; set; }

    public virtual bool StackFromEnd { get; set; }

    public virtual int InitialPrefetchItemCount { get; set; }

    public override RecyclerView.LayoutParams GenerateDefaultLayoutParams()
        => new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

    public override bool CanScrollVertically() => Orientation == Vertical;

    public override bool CanScrollHorizontally() => Orientation == Horizontal;

    public virtual int FindFirstVisibleItemPosition() => RecyclerView.NoPosition;

    public virtual int FindFirstCompletelyVisibleItemPosition() => RecyclerView.NoPosition;

    public virtual int FindLastVisibleItemPosition() => RecyclerView.NoPosition;

    public virtual int FindLastCompletelyVisibleItemPosition() => RecyclerView.NoPosition;

    /// <summary>
    /// Does not scroll in this stub; AndroidX scrolls so that the item sits offset pixels from the
    /// start.
    /// </summary>
    public virtual void ScrollToPositionWithOffset(int position, int offset)
    {
    }
}
