/*
 * A horizontal scroll view whose horizontal offset is held between a minimum and a maximum that
 * two callbacks supply, read again on every scroll. Both explicit ScrollTo calls and scrolling
 * from touch or fling are held to these bounds. A disabled view neither handles nor intercepts
 * touches, and fling speed is cut to a tenth.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace RenvaRex.Droid.Views.Maps.Controls
{
    public class BoundedHorizontalScrollView : HorizontalScrollView
    {
        public BoundedHorizontalScrollView(Context context)
            : base(context)
        {
        }

        public BoundedHorizontalScrollView(Context context, IAttributeSet? attrs)
        : base(context, attrs)
        {
        }

        public BoundedHorizontalScrollView(Context context, IAttributeSet? attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// Optional bound callbacks. Both are called on each scroll change and each ScrollTo, so
        /// the bounds can change at any time.
        /// </summary>
        public Func<int> GetMinOffset { get; set; }

        public Func<int> GetMaxOffset { get; set; }

        protected override void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
            base.OnScrollChanged(l, t, oldl, oldt);

            // A missing callback leaves that side open: the minimum falls back to 0 and the
            // maximum to int.MaxValue.
            var min = GetMinOffset?.Invoke() ?? 0;
            var max = GetMaxOffset?.Invoke() ?? int.MaxValue;

            var newX = l;

            if (newX < min)
                newX = min;

            if (newX > max)
                newX = max;

            // Scroll back only when clamping changed the value. For example, with min 20 and l 5
            // this calls ScrollTo(20, t); the next scroll change then arrives with l 20, which
            // needs no further call.
            if (newX != l)
            {
                ScrollTo(newX, t);
            }
        }

        public override void ScrollTo(int x, int y)
        {
            var min = GetMinOffset?.Invoke() ?? 0;
            var max = GetMaxOffset?.Invoke() ?? int.MaxValue;

            if (x < min)
            {
                x = min;
            }

            if (x > max)
            {
                x = max;
            }

            base.ScrollTo(x, y);
        }


        /// <summary>
        /// While disabled, the view ignores touches, so the user cannot scroll it by hand.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent? e)
        {
            if (!this.Enabled)
                return false;

            return base.OnTouchEvent(e);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (!this.Enabled)
                return false;

            return base.OnInterceptTouchEvent(ev);
        }


        public override void Fling(int velocityX)
        {
            // For example, a velocity of 3000 becomes 300. The cast drops any fraction.
            base.Fling((int)(velocityX * 0.1f)); // Reduce fling velocity
        }
    }
}
