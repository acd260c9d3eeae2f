// Stand-in for Mono.Android (no Android workload here): Android.Views.MenuInflater; menu resources are not read here, so inflating adds nothing (the menu's FindItem hands out items).
using Android.Content;

namespace Android.Views;

public class MenuInflater : Java.Lang.Object
{
    public MenuInflater(Context context)
    {
    }

    public virtual void Inflate(int menuRes, IMenu menu)
    {
    }
}
