// Stand-in for Mono.Android (no Android workload here): Android.Views.IMenu, an options or context menu.
using Android.Runtime;

namespace Android.Views;

public interface IMenu : IJavaObject
{
    IMenuItem Add(string title);

    IMenuItem Add(int groupId, int itemId, int order, string title);

    void Clear();

    IMenuItem FindItem(int id);

    IMenuItem GetItem(int index);

    int Size();
}
