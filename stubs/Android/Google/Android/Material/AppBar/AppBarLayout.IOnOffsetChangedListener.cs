// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.AppBar.AppBarLayout.IOnOffsetChangedListener.
using Android.Runtime;

namespace Google.Android.Material.AppBar;

public partial class AppBarLayout
{
    public interface IOnOffsetChangedListener : IJavaObject
    {
        void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset);
    }
}
