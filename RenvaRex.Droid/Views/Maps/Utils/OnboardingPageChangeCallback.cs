/*
 * Raises PageSelected with the new page, then plays the video on the newly selected onboarding
 * page and stops the one on the page selected before it. Page view holders are found through the
 * ViewPager2's first child, used as its inner RecyclerView. Any exception is logged and not
 * rethrown.
 */
using AndroidX.ViewPager2.Widget;
using Android.Views;
using RenvaRex.Droid.Views.Maps.ViewHolders;
using RenvaRex.Core;
using System;

namespace RenvaRex.Droid.Views.Maps.Utils
{
    public class OnboardingPageChangeCallback(ViewPager2 viewPager) : ViewPager2.OnPageChangeCallback
    {
        readonly ViewPager2 _viewPager = viewPager;
        private int? _previousPosition;

        public event Action<int> PageSelected;

        public override void OnPageSelected(int position)
        {
            try
            {

                PageSelected?.Invoke(position);

                var recyclerView = _viewPager?.GetChildAt (0) as AndroidX.RecyclerView.Widget.RecyclerView;

                if (_previousPosition.HasValue)
                {
                    (recyclerView?.FindViewHolderForAdapterPosition(_previousPosition.Value) as OnboardingPageViewHolder)?.StopVideo();
                }

                // This position is kept so the next selection can stop this page's video. A page
                // that is not laid out has no holder, and the cast then skips it.
                _previousPosition = position;
                (recyclerView?.FindViewHolderForAdapterPosition(position) as OnboardingPageViewHolder)?.PlayVideo();


            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
    }
}
