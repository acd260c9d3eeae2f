// Stand-in for Mono.Android (no Android workload here): the menu item Android builds behind IMenuItem (its class is hidden there); it keeps what is set on it and Invoke runs its click listener.
using Android.Graphics.Drawables;

namespace Android.Views;

public class MenuItemImpl : Java.Lang.Object, IMenuItem
{
    IMenuItemOnMenuItemClickListener _clickListener;
    MenuBuilder _subMenu;

    public MenuItemImpl(int itemId)
    {
        ItemId = itemId;
    }

    public int ItemId { get; }

    public string Title { get; private set; }

    public Drawable Icon { get; private set; }

    public bool IsVisible { get; private set; } = true;

    public View ActionView { get; private set; }

    public ISubMenu SubMenu => _subMenu ??= new MenuBuilder();

    public IMenuItem SetTitle(string title)
    {
        Title = title;
        return this;
    }

    public IMenuItem SetIcon(Drawable icon)
    {
        Icon = icon;
        return this;
    }

    public IMenuItem SetVisible(bool visible)
    {
        IsVisible = visible;
        return this;
    }

    public IMenuItem SetActionView(View view)
    {
        ActionView = view;
        return this;
    }

    public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener)
    {
        _clickListener = menuItemClickListener;
        return this;
    }

    public bool CollapseActionView() => false;

    public bool ExpandActionView() => false;

    /// <summary>Runs the click listener, as a tap on the item does; true when it handled the click.</summary>
    public bool Invoke() => _clickListener?.OnMenuItemClick(this) ?? false;
}
