// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.AppBar.AppBarLayout, which tells its offset listeners when it is expanded or collapsed (nothing scrolls here, so the range is 0).
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.AppBar;

public partial class AppBarLayout : LinearLayout
{
    private readonly List<IOnOffsetChangedListener> _offsetListeners = new();

    public AppBarLayout(Context context)
        : base(context)
    {
    }

    public AppBarLayout(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    protected AppBarLayout(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public int TotalScrollRange => 0;

    public void AddOnOffsetChangedListener(IOnOffsetChangedListener listener) => _offsetListeners.Add(listener);

    public void RemoveOnOffsetChangedListener(IOnOffsetChangedListener listener) => _offsetListeners.Remove(listener);

    public void SetExpanded(bool expanded) => SetExpanded(expanded, true);

    /// <summary>
    /// Tells the offset listeners the new offset (0 expanded, minus the scroll range collapsed).
    /// </summary>
    public void SetExpanded(bool expanded, bool animate)
    {
        var offset = expanded ? 0 : -TotalScrollRange;
        foreach (var listener in _offsetListeners.ToList())
        {
            listener.OnOffsetChanged(this, offset);
        }
    }
}
