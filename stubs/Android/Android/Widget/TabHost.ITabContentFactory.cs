// Stand-in for Mono.Android (no Android workload here): Android.Widget.TabHost.ITabContentFactory.
using Android.Runtime;
using Android.Views;

namespace Android.Widget;

public partial class TabHost
{
    public interface ITabContentFactory : IJavaObject
    {
        View CreateTabContent(string tag);
    }
}
