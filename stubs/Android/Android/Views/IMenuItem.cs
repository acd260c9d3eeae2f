// Stand-in for Mono.Android (no Android workload here): Android.Views.IMenuItem, one entry of a menu.
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views;

public interface IMenuItem : IJavaObject
{
    int ItemId { get; }

    string Title { get; }

    Drawable Icon { get; }

    ISubMenu SubMenu { get; }

    IMenuItem SetTitle(string title);

    IMenuItem SetIcon(Drawable icon);

    IMenuItem SetVisible(bool visible);

    IMenuItem SetActionView(View view);

    IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);

    bool CollapseActionView();

    bool ExpandActionView();
}
