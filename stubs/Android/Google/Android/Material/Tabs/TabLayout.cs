// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.Tabs.TabLayout, a row of tabs; set up with a ViewPager it has one tab per page, and selecting a tab or a page selects the other and tells the tab listeners.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.ViewPager.Widget;

namespace Google.Android.Material.Tabs;

public partial class TabLayout : HorizontalScrollView
{
    public const int ModeScrollable = 0;
    public const int ModeFixed = 1;
    public const int ModeAuto = 2;
    public const int GravityFill = 0;
    public const int GravityCenter = 1;

    private readonly List<Tab> _tabs = new();
    private readonly List<IOnTabSelectedListener> _listeners = new();
    private ViewPager _viewPager;
    private PageChangeListener _pageChangeListener;
    private Tab _selected;

    public TabLayout(Context context)
        : base(context)
    {
    }

    public TabLayout(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public int TabMode { get; set; } = ModeFixed;

    public int TabGravity { get; set; }

    public int TabCount => _tabs.Count;

    public int SelectedTabPosition => _selected?.Position ?? -1;

    public Tab NewTab() => new Tab(this);

    public void AddTab(Tab tab) => AddTab(tab, _tabs.Count == 0);

    public void AddTab(Tab tab, bool setSelected)
    {
        _tabs.Add(tab);
        if (setSelected)
        {
            SelectTab(tab);
        }
    }

    public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

    public void RemoveAllTabs()
    {
        _tabs.Clear();
        _selected = null;
    }

    public void AddOnTabSelectedListener(IOnTabSelectedListener listener) => _listeners.Add(listener);

    public void RemoveOnTabSelectedListener(IOnTabSelectedListener listener) => _listeners.Remove(listener);

    public void ClearOnTabSelectedListeners() => _listeners.Clear();

    /// <summary>
    /// Makes one tab per page of the pager's adapter (titled by the page title) and keeps the
    /// selected tab and the current page together.
    /// </summary>
    public void SetupWithViewPager(ViewPager viewPager)
    {
        if (_viewPager != null && _pageChangeListener != null)
        {
            _viewPager.RemoveOnPageChangeListener(_pageChangeListener);
        }

        _viewPager = viewPager;
        RemoveAllTabs();
        if (viewPager == null)
        {
            return;
        }

        _pageChangeListener ??= new PageChangeListener(this);
        viewPager.AddOnPageChangeListener(_pageChangeListener);
        var adapter = viewPager.Adapter;
        var count = adapter?.Count ?? 0;
        for (var i = 0; i < count; i++)
        {
            AddTab(NewTab().SetText(adapter.GetPageTitleFormatted(i)), false);
        }

        if (count > 0)
        {
            _selected = _tabs[Math.Clamp(viewPager.CurrentItem, 0, count - 1)];
        }
    }

    /// <summary>
    /// What a tap on a tab does: the listeners hear of the unselected and selected (or reselected)
    /// tab, and a set-up pager shows its page.
    /// </summary>
    internal void SelectTab(Tab tab)
    {
        var previous = _selected;
        if (previous == tab)
        {
            if (tab != null)
            {
                foreach (var listener in _listeners.ToList())
                {
                    listener.OnTabReselected(tab);
                }
            }

            return;
        }

        _selected = tab;
        foreach (var listener in _listeners.ToList())
        {
            if (previous != null)
            {
                listener.OnTabUnselected(previous);
            }

            if (tab != null)
            {
                listener.OnTabSelected(tab);
            }
        }

        if (tab != null && _viewPager != null && _viewPager.CurrentItem != tab.Position)
        {
            _viewPager.CurrentItem = tab.Position;
        }
    }

    internal int PositionOf(Tab tab) => _tabs.IndexOf(tab);

    private sealed class PageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
    {
        private readonly TabLayout _tabLayout;

        public PageChangeListener(TabLayout tabLayout)
        {
            _tabLayout = tabLayout;
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public void OnPageSelected(int position)
        {
            var tab = _tabLayout.GetTabAt(position);
            if (tab != null && _tabLayout._selected != tab)
            {
                _tabLayout.SelectTab(tab);
            }
        }

        public void OnPageScrollStateChanged(int state)
        {
        }
    }
}
