/*
 * A FrameLayout that lets an outside delegate veto touch events before they reach the layout or
 * its children. Interception and every constructor defer unchanged to the base class.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using RenvaRex.Core;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using FrameLayout = Android.Widget.FrameLayout;

namespace RenvaRex.Droid.Common.UI
{
    public class CustomFrameLayout : FrameLayout
    {
        /// <summary>
        /// Optional gate called with each dispatched touch event. Returning false drops the event,
        /// while returning true or leaving the delegate null lets dispatch continue normally.
        /// </summary>
        public Func<MotionEvent, bool> ShouldDispatchTouchEvent;

        public CustomFrameLayout(Context context) : base(context)
        {
        }

        public CustomFrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CustomFrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CustomFrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected CustomFrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return base.OnInterceptTouchEvent(ev);
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // The nullable result is compared to false, so only an explicit false blocks dispatch.
            // Returning false reports the event as unhandled.
            if (ShouldDispatchTouchEvent?.Invoke(e) == false)
                return false;
            
            return base.DispatchTouchEvent(e);
        }
    }
}
