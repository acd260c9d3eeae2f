/*
 * Turns raw touch events into pinch-scale, drag and fling callbacks for an IOnGestureListener.
 * Each event first goes to a platform ScaleGestureDetector, which calls back OnScale with pinch
 * factors. It then goes to ProcessTouchEvent, which follows one active pointer to report drags
 * past the touch slop and, on release, flings at or above the minimum fling velocity. The active
 * pointer's id and index, the last touch position, the dragging flag and the velocity tracker
 * persist between events and are reset at each Down.
 */
using System;
using Android.Content;
using Android.Views;
using Java.Lang;
using Math = System.Math;

namespace RenvaRex.Droid.Controls.Zoomable
{
    public class CustomGestureDetector : Java.Lang.Object, ScaleGestureDetector.IOnScaleGestureListener
    {
        private static int INVALID_POINTER_ID = -1;

        /// <summary>
        /// The id survives pointer changes. The index into the current event is recomputed from it
        /// at the end of every ProcessTouchEvent call, and the GetActive helpers use it on the next
        /// event.
        /// </summary>
        private int _activePointerId = INVALID_POINTER_ID;
        private int _activePointerIndex = 0;
        private ScaleGestureDetector _detector;
        private VelocityTracker _velocityTracker;
        private bool _isDragging;
        private float _lastTouchX;
        private float _lastTouchY;
        /// <summary>
        /// Both values are in pixels and come from the device configuration: the slop is a
        /// distance, and the minimum velocity is in pixels per second.
        /// </summary>
        private float _touchSlop;
        private float _minimumVelocity;
        private IOnGestureListener _listener;

        public CustomGestureDetector(Context context, IOnGestureListener listener)
        {
            ViewConfiguration configuration = ViewConfiguration
                    .Get(context);
            _minimumVelocity = configuration.ScaledMinimumFlingVelocity;
            _touchSlop = configuration.ScaledTouchSlop;
            _listener = listener;
            _detector = new ScaleGestureDetector(context, this);
        }

        /// <summary>
        /// NaN and infinite factors are rejected by returning false, while a negative factor is
        /// dropped but still returns true. The platform factor is relative to the previous scale
        /// event, which suits a listener that multiplies it into its current scale.
        /// </summary>
        public bool OnScale(ScaleGestureDetector detector)
        {
            float scaleFactor = detector.ScaleFactor;
            if (float.IsNaN(scaleFactor) || float.IsInfinity(scaleFactor))
            {
                return false;
            }
            if (scaleFactor >= 0)
            {
                _listener.OnScale(scaleFactor,
                        detector.FocusX, detector.FocusY);
            }
            return true;
        }

        /// <summary>
        /// Returning true lets the scale gesture proceed so that OnScale calls follow.
        /// </summary>
        public bool OnScaleBegin(ScaleGestureDetector detector)
        {
            return true;
        }

        public void OnScaleEnd(ScaleGestureDetector detector)
        {
            // NO-OP
        }

        /// <summary>
        /// Reads the active pointer. When the stored index does not fit this event and the call
        /// throws, it falls back to the first pointer; GetActiveY does the same.
        /// </summary>
        private float GetActiveX(MotionEvent ev)
        {
            try
            {
                return ev.GetX(_activePointerIndex);
            }
            catch (System.Exception)
            {
                return ev.GetX();
            }
        }

        private float GetActiveY(MotionEvent ev)
        {
            try
            {
                return ev.GetY(_activePointerIndex);
            }
            catch (System.Exception)
            {
                return ev.GetY();
            }
        }

        public bool IsScaling()
        {
            return _detector.IsInProgress;
        }

        public bool IsDragging()
        {
            return _isDragging;
        }

        /// <summary>
        /// The scale detector sees every event before drag tracking does. An
        /// IllegalArgumentException from either is swallowed, and the event is reported as handled.
        /// </summary>
        public bool OnTouchEvent(MotionEvent ev)
        {
            try
            {
                _detector.OnTouchEvent(ev);
                return ProcessTouchEvent(ev);
            }
            catch (IllegalArgumentException)
            {
                return true;
            }
        }

        bool ProcessTouchEvent(MotionEvent ev)
        {
            // Masking strips the pointer index bits, so secondary pointer ups reach the PointerUp
            // case. The method returns true for every event.
            switch (ev.Action & MotionEventActions.Mask)
            {
                case MotionEventActions.Down:
                    // A new gesture starts with the first pointer active, a fresh velocity tracker
                    // and dragging off.
                    _activePointerId = ev.GetPointerId(0);
                    _velocityTracker = VelocityTracker.Obtain();
                    _velocityTracker?.AddMovement(ev);

                    _lastTouchX = GetActiveX(ev);
                    _lastTouchY = GetActiveY(ev);
                    _isDragging = false;
                    break;
                case MotionEventActions.Move:
                    var x = GetActiveX(ev);
                    var y = GetActiveY(ev);
                    var dx = x - _lastTouchX;
                    var dy = y - _lastTouchY;

                    // Until dragging starts, the last touch point stays at the down position, so
                    // the slop test uses the total distance. With a slop of 8, a move of 5, 6
                    // (about 7.8) does not start a drag, but a later total of 6, 6 (about 8.5)
                    // does and reports that whole offset.
                    if (!_isDragging)
                    {
                        // Use Pythagoras to see if drag length is larger than
                        // touch slop
                        _isDragging = Math.Sqrt((dx * dx) + (dy * dy)) >= _touchSlop;
                    }

                    if (_isDragging)
                    {
                        _listener.OnDrag(dx, dy);
                        _lastTouchX = x;
                        _lastTouchY = y;

                        // Besides the down and up events, only moves made while dragging feed the
                        // tracker.
                        _velocityTracker?.AddMovement(ev);
                    }
                    break;
                case MotionEventActions.Cancel:
                    _activePointerId = INVALID_POINTER_ID;
                    // Recycle Velocity Tracker
                    if (_velocityTracker != null)
                    {
                        _velocityTracker.Recycle();
                        _velocityTracker = null;
                    }
                    break;
                case MotionEventActions.Up:
                    _activePointerId = INVALID_POINTER_ID;
                    // A fling is reported only for a release that ends a drag, and the velocities
                    // are negated before being passed on.
                    if (_isDragging)
                    {
                        if (_velocityTracker != null)
                        {
                            _lastTouchX = GetActiveX(ev);
                            _lastTouchY = GetActiveY(ev);

                            // Compute velocity within the last 1000ms
                            _velocityTracker.AddMovement(ev);
                            // Units of 1000 give pixels per second, the same unit as the minimum
                            // fling velocity.
                            _velocityTracker.ComputeCurrentVelocity(1000);

                            float vX = _velocityTracker.XVelocity, vY = _velocityTracker.YVelocity;

                            // If the velocity is greater than minVelocity, call
                            // listener
                            if (Math.Max(Math.Abs(vX), Math.Abs(vY)) >= _minimumVelocity)
                            {
                                _listener.OnFling(_lastTouchX, _lastTouchY, -vX,
                                        -vY);
                            }
                        }
                    }
                    // Recycle Velocity Tracker
                    if (_velocityTracker != null)
                    {
                        _velocityTracker.Recycle();
                        _velocityTracker = null;
                    }
                    break;
                case MotionEventActions.PointerUp:
                    var pointerIndex = Util.GetPointerIndex(ev.Action);
                    var pointerId = ev.GetPointerId(pointerIndex);
                    if (pointerId == _activePointerId)
                    {
                        // This was our active pointer going up. Choose a new
                        // active pointer and adjust accordingly.
                        var newPointerIndex = pointerIndex == 0 ? 1 : 0;
                        _activePointerId = ev.GetPointerId(newPointerIndex);
                        _lastTouchX = ev.GetX(newPointerIndex);
                        _lastTouchY = ev.GetY(newPointerIndex);
                    }
                    break;
            }

            // Maps the stored id to an index for the next event, looking up id 0 when no pointer
            // is active. An id that is absent gives -1, and the GetActive helpers absorb that by
            // falling back to the first pointer.
            _activePointerIndex = ev.FindPointerIndex(_activePointerId != INVALID_POINTER_ID ? _activePointerId : 0);
            return true;
        }
    }
}
