using Android.Content;
using Android.Gms.Maps;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace RenvaRex.Droid.Controls
{
    /// <summary>
    /// Map view that keeps its parent from intercepting touch events, so the map can be moved inside a scrolling container.
    /// </summary>
    public class ScrollNestableMapView : MapView
    {
        public ScrollNestableMapView(Context context) : base(context)
        {
        }

        public ScrollNestableMapView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ScrollNestableMapView(Context context, GoogleMapOptions options) : base(context, options)
        {
        }

        public ScrollNestableMapView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected ScrollNestableMapView(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Asks every ancestor not to intercept on each event, so pans and zooms stay with the map
        /// rather than the surrounding scroll container.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Parent is used without a check, so this relies on the view being attached when
            // touches arrive.
            Parent.RequestDisallowInterceptTouchEvent(true);
            return base.DispatchTouchEvent(e);
        }
    }
}
