/*
 * Connects a ScrollingPagerIndicator to a ViewPager. Attaching reads the pager's adapter, syncs
 * the dot count and current page, then registers a data set observer and a page change listener,
 * and detaching unregisters both. Adapter data changes make the indicator reattach, and scroll
 * events go through the base class clamping. A page selection resyncs dots and position only while
 * the pager is idle. The pager needs an adapter before attaching, and DetachFromPager relies on
 * the fields that AttachToPager sets.
 */
using Android.Database;
using AndroidX.ViewPager.Widget;
using System;

namespace RenvaRex.Droid.Controls.PageIndicator
{
    public class ViewPagerIndicatorAttacher : AbstractViewPagerIndicatorAttacher
    {
        private DataSetObserver _dataSetObserver;
        private ViewPager.IOnPageChangeListener _onPageChangeListener;
        private ViewPager _pager;
        private PagerAdapter _attachedAdapter;

        public override void AttachToPager(ScrollingPagerIndicator indicator, ViewPager pager)
        {
            _attachedAdapter = pager.Adapter;
            // Without an adapter it throws before anything is stored or registered.
            if (_attachedAdapter == null)
            {
                throw new InvalidOperationException("Set adapter before call attachToPager() method");
            }
            this._pager = pager;
            // Syncing before registering means the indicator starts from the current count and
            // page.
            UpdateIndicatorDotsAndPosition(indicator);
            _dataSetObserver = new ViewPagerIndicatorAttacherDataSetObserver(indicator);
            _attachedAdapter.RegisterDataSetObserver(_dataSetObserver);

            _onPageChangeListener = new ViewPagerIndicatorAttacherOnPageChangeListener(this, indicator);
            pager.AddOnPageChangeListener(_onPageChangeListener);
        }

        public override void DetachFromPager()
        {
            // Uses the adapter captured at attach time, so the observer is removed from that
            // adapter even if the pager's adapter changed since then.
            _attachedAdapter.UnregisterDataSetObserver(_dataSetObserver);
            _pager.RemoveOnPageChangeListener(_onPageChangeListener);
        }

        private void UpdateIndicatorDotsAndPosition(ScrollingPagerIndicator indicator)
        {
            indicator.SetDotCount(_attachedAdapter.Count);
            indicator.SetCurrentPosition(_pager.CurrentItem);
        }

        private class ViewPagerIndicatorAttacherDataSetObserver : DataSetObserver
        {
            private readonly ScrollingPagerIndicator _indicator;

            public ViewPagerIndicatorAttacherDataSetObserver(ScrollingPagerIndicator indicator)
            {
                _indicator = indicator;
            }

            public override void OnChanged()
            {
                base.OnChanged();
                _indicator.Reattach();
            }

            public override void OnInvalidated()
            {
                // Invalidation is handled the same way as a change.
                OnChanged();
            }
        }

        private class ViewPagerIndicatorAttacherOnPageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
        {
            private readonly ViewPagerIndicatorAttacher _attacher;
            private readonly ScrollingPagerIndicator _indicator;
            /// <summary>
            /// Starts as true, so a selection made before any scroll state event still updates the
            /// indicator.
            /// </summary>
            private bool _idleState = true;

            public ViewPagerIndicatorAttacherOnPageChangeListener(ViewPagerIndicatorAttacher attacher, ScrollingPagerIndicator indicator)
            {
                _attacher = attacher;
                _indicator = indicator;
            }

            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
                _attacher.UpdateIndicatorOnPagerScrolled(_indicator, position, positionOffset);
            }

            public void OnPageScrollStateChanged(int state)
            {
                // During a drag or while settling, the state is not idle, so OnPageSelected skips
                // the resync and the scroll offsets alone move the indicator.
                _idleState = state == ViewPager.ScrollStateIdle;
            }

            public void OnPageSelected(int position)
            {
                if (_idleState)
                {
                    // Reads the count again from the adapter along with the pager's current item.
                    _attacher.UpdateIndicatorDotsAndPosition(_indicator);
                }
            }

            
        }
    }
}
