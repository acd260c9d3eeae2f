// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Fragment.App.FragmentManager.IOnBackStackChangedListener.
using Android.Runtime;

namespace AndroidX.Fragment.App;

public partial class FragmentManager
{
    public interface IOnBackStackChangedListener : IJavaObject
    {
        void OnBackStackChanged();
    }
}
