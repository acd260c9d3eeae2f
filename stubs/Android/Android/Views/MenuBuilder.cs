// Stand-in for Mono.Android (no Android workload here): the menu Android builds behind IMenu (its class is hidden there). Menu resources are not read here, so FindItem hands out an item made on first request and kept per id.

namespace Android.Views;

public class MenuBuilder : Java.Lang.Object, ISubMenu
{
    readonly List<MenuItemImpl> _items = new();

    public IMenuItem Add(string title)
    {
        var item = new MenuItemImpl(0);
        item.SetTitle(title);
        _items.Add(item);
        return item;
    }

    public IMenuItem Add(int groupId, int itemId, int order, string title)
    {
        var item = new MenuItemImpl(itemId);
        item.SetTitle(title);
        _items.Add(item);
        return item;
    }

    public void Clear() => _items.Clear();

    public IMenuItem FindItem(int id)
    {
        var item = _items.Find(i => i.ItemId == id);
        if (item == null)
            _items.Add(item = new MenuItemImpl(id));
        return item;
    }

    public IMenuItem GetItem(int index) => _items[index];

    public int Size() => _items.Count;
}
