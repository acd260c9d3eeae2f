// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.ViewPager.Widget.ViewPager, which keeps its adapter and current page and tells its listeners when a page is selected (no pages are laid out).
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget;

public partial class ViewPager : ViewGroup
{
    public const int ScrollStateIdle = 0;
    public const int ScrollStateDragging = 1;
    public const int ScrollStateSettling = 2;

    private readonly List<IOnPageChangeListener> _pageChangeListeners = new();
    private PagerAdapter _adapter;
    private int _currentItem;

    public ViewPager(Context context)
        : base(context)
    {
    }

    public ViewPager(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public event EventHandler<PageSelectedEventArgs> PageSelected;

    internal event EventHandler AdapterChanged;

    /// <summary>
    /// A new adapter starts at page 0.
    /// </summary>
    public PagerAdapter Adapter
    {
        get => _adapter;
        set
        {
            _adapter = value;
            _currentItem = 0;
            AdapterChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public int OffscreenPageLimit { get; set; } = 1;

    public int PageMargin { get; set; }

    /// <summary>
    /// Setting another page in range selects it: PageSelected and the page change listeners are told.
    /// </summary>
    public int CurrentItem
    {
        get => _currentItem;
        set => SetCurrentItem(value, true);
    }

    public void SetCurrentItem(int item, bool smoothScroll)
    {
        var count = _adapter?.Count ?? 0;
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
        PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        foreach (var listener in _pageChangeListeners.ToList())
        {
            listener.OnPageSelected(item);
        }
    }

    public void AddOnPageChangeListener(IOnPageChangeListener listener) => _pageChangeListeners.Add(listener);

    public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => _pageChangeListeners.Remove(listener);

    public void ClearOnPageChangeListeners() => _pageChangeListeners.Clear();
}
