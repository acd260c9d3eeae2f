/*
 * Routes touches on feed media images into one shared GestureDetector. Each image gets its own
 * FeedMediaItemOnTouchListener holding its index. Before forwarding an event, the listener stores
 * that index on the shared gesture listener, so a confirmed single tap reports which image was
 * touched, while a double tap runs an action that takes no index.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using static Android.Graphics.PorterDuff;
using static Android.Views.GestureDetector;
using static Android.Views.View;

namespace RenvaRex.Droid.Views.Home.ViewHolders
{
    public class FeedMediaItemOnTouchListener : Java.Lang.Object, IOnTouchListener
    {
        private readonly int _imageIndex;
        private readonly GestureDetector _gestureDetector;
        private readonly FeedMediaItemGestureDetectorListener _feedMediaItemGestureDetectorListener;

        public FeedMediaItemOnTouchListener(int imageIndex, 
                                            GestureDetector gestureDetector, 
                                            FeedMediaItemGestureDetectorListener feedMediaItemGestureDetectorListener) 
        {
            _imageIndex = imageIndex;
            _gestureDetector = gestureDetector;
            _feedMediaItemGestureDetectorListener = feedMediaItemGestureDetectorListener;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // The index is written before forwarding so the shared listener holds this image's
            // index when the detector raises its callbacks.
            _feedMediaItemGestureDetectorListener.ImageIndex = _imageIndex;
            _gestureDetector.OnTouchEvent(e);
            // Every event is consumed, including Down, so the detector receives the rest of the
            // gesture.
            return true;
        }
    }

    public class FeedMediaItemGestureDetectorListener : SimpleOnGestureListener
    {
        private readonly Action<int> _singleTapAction;
        private readonly Action _doubleTapAction;

        public FeedMediaItemGestureDetectorListener(Action<int> singleTapAction, Action doubleTapAction) 
        {
            _singleTapAction = singleTapAction;
            _doubleTapAction = doubleTapAction;
        }

        public int ImageIndex { get; set; }

        /// <summary>
        /// Fires only after the double-tap timeout passes with no second tap, so a double tap never
        /// also triggers the single-tap action.
        /// </summary>
        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            _singleTapAction.Invoke(ImageIndex);
            return true;
        }

        public override bool OnDoubleTap(MotionEvent e)
        {
            _doubleTapAction.Invoke();
            return true;
        }
    }
}
