// Stand-in for Mono.Android (no Android workload here): Android.Views.ISubMenu, the menu under a menu item.

namespace Android.Views;

public interface ISubMenu : IMenu
{
}
