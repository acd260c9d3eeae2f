// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.Tabs.TabLayout.IOnTabSelectedListener.
using Android.Runtime;

namespace Google.Android.Material.Tabs;

public partial class TabLayout
{
    public interface IOnTabSelectedListener : IJavaObject
    {
        void OnTabReselected(Tab tab);

        void OnTabSelected(Tab tab);

        void OnTabUnselected(Tab tab);
    }
}
