// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.ViewPager.Widget.ViewPager.IOnPageChangeListener.
using Android.Runtime;

namespace AndroidX.ViewPager.Widget;

public partial class ViewPager
{
    public interface IOnPageChangeListener : IJavaObject
    {
        void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

        void OnPageSelected(int position);

        void OnPageScrollStateChanged(int state);
    }
}
