// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.ViewPager2.Widget.ViewPager2.OnPageChangeCallback.
namespace AndroidX.ViewPager2.Widget;

public partial class ViewPager2
{
    public abstract class OnPageChangeCallback : Java.Lang.Object
    {
        public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public virtual void OnPageSelected(int position)
        {
        }

        public virtual void OnPageScrollStateChanged(int state)
        {
        }
    }
}
