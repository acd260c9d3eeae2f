/*
 * An ImageView that, each time a touch ends with an Up action, records itself as the Control of a
 * popup context obtained through LazyResolve. It then lets the base ImageView handle the touch as
 * usual, so clicks and long presses keep working.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.Utilities;
using RenvaRex.Droid.Utilities;

namespace RenvaRex.Droid.Controls.Images
{
    public class ContextMenuImageView : ImageView
    {
        /// <summary>
        /// Held in a LazyResolve wrapper and read only through Value inside OnTouchEvent.
        /// </summary>
        private readonly LazyResolve<IMvxPopUpContext> _popUpContext = new LazyResolve<IMvxPopUpContext>();

        public ContextMenuImageView(Context context) : base(context)
        {
        }

        public ContextMenuImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ContextMenuImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(
            context, attrs, defStyleAttr)
        {
        }

        public ContextMenuImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ContextMenuImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Only the finishing Up action updates the context; Down and Move events pass straight
            // through.
            if (e.Action == MotionEventActions.Up)
            {
                _popUpContext.Value.Control = this;
            }

            return base.OnTouchEvent(e);
        }
    }
}
