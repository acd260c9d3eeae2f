// Stand-in for Mono.Android (no Android workload here): Android.Views.ViewOutlineProvider.
using Android.Graphics;

namespace Android.Views;

public abstract class ViewOutlineProvider : Java.Lang.Object
{
    public abstract void GetOutline(View view, Outline outline);
}
