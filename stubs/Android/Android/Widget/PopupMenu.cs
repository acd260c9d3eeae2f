// Stand-in for Mono.Android (no Android workload here): Android.Widget.PopupMenu, a menu shown over an anchor view. Nothing is drawn here: Show marks the menu showing, PerformItemClick (stand-in only) is how a test picks an entry, and Dismiss closes it.
using Android.Content;
using Android.Views;

namespace Android.Widget;

public partial class PopupMenu : Java.Lang.Object
{
    public PopupMenu(Context context, View anchor)
    {
    }

    public IMenu Menu { get; } = new MenuBuilder();

    public bool IsShowing { get; private set; }

    public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

    public event EventHandler<DismissEventArgs> DismissEvent;

    public void Show()
    {
        IsShowing = true;
    }

    public void Dismiss()
    {
        if (!IsShowing)
            return;
        IsShowing = false;
        DismissEvent?.Invoke(this, new DismissEventArgs(this));
    }

    /// <summary>Stand-in only: the user taps the entry at the index; the menu then closes, as Android's does.</summary>
    public void PerformItemClick(int index)
    {
        MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(true, Menu.GetItem(index)));
        Dismiss();
    }
}
