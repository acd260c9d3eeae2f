// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.ViewPager2.Widget.ViewPager2, a pager over a RecyclerView adapter (its first child is the RecyclerView) that tells its callbacks when a page is selected.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidXRecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace AndroidX.ViewPager2.Widget;

public partial class ViewPager2 : ViewGroup
{
    public const int OrientationHorizontal = 0;
    public const int OrientationVertical = 1;
    public const int ScrollStateIdle = 0;
    public const int OffscreenPageLimitDefault = -1;

    private readonly AndroidXRecyclerView _recyclerView;
    private readonly List<OnPageChangeCallback> _callbacks = new();
    private int _currentItem;

    public ViewPager2(Context context)
        : this(context, null)
    {
    }

    public ViewPager2(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
        _recyclerView = new AndroidXRecyclerView(context);
        AddView(_recyclerView);
    }

    protected ViewPager2(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public AndroidXRecyclerView.Adapter Adapter
    {
        get => _recyclerView?.GetAdapter();
        set => _recyclerView?.SetAdapter(value);
    }

    public int Orientation { get; set; }

    public int OffscreenPageLimit { get; set; } = OffscreenPageLimitDefault;

    public bool UserInputEnabled { get; set; } = true;

    /// <summary>
    /// Setting another page in range selects it and the page change callbacks are told.
    /// </summary>
    public int CurrentItem
    {
        get => _currentItem;
        set => SetCurrentItem(value, true);
    }

    public void SetCurrentItem(int item, bool smoothScroll)
    {
        var count = Adapter?.ItemCount ?? 0;
        if (count <= 0)
        {
            return;
        }

        item = Math.Clamp(item, 0, count - 1);
        if (item == _currentItem)
        {
            return;
        }

        _currentItem = item;
        foreach (var callback in _callbacks.ToList())
        {
            callback.OnPageSelected(item);
        }
    }

    public void RegisterOnPageChangeCallback(OnPageChangeCallback callback) => _callbacks.Add(callback);

    public void UnregisterOnPageChangeCallback(OnPageChangeCallback callback) => _callbacks.Remove(callback);
}
