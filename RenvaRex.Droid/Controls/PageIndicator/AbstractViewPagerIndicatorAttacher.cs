/*
 * Base for pager attachers. Subclasses implement attach and detach, while scroll updates share one
 * path that clamps the offset into the range 0 to 1 before passing it to the indicator.
 */
using AndroidX.ViewPager.Widget;

namespace RenvaRex.Droid.Controls.PageIndicator
{
    public abstract class AbstractViewPagerIndicatorAttacher : ScrollingPagerIndicator.IPagerAttacher
    {
        public abstract void AttachToPager(ScrollingPagerIndicator indicator, ViewPager pager);

        public abstract void DetachFromPager();

        public void UpdateIndicatorOnPagerScrolled(ScrollingPagerIndicator indicator, int position, float positionOffset)
        {
            float validatedPositionOffset;
            // For example, an offset of -0.2 becomes 0 and 1.3 becomes 1.
            if (positionOffset < 0)
            {
                validatedPositionOffset = 0;
            }
            else if (positionOffset > 1)
            {
                validatedPositionOffset = 1;
            }
            else
            {
                validatedPositionOffset = positionOffset;
            }

            indicator.OnPageScrolled(position, validatedPositionOffset);
        }
    }
}
