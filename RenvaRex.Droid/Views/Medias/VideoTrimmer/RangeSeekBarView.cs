using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace RenvaRex.Droid.Views.Medias.VideoTrimmer
{
    /// <summary>
    /// A bar with two thumbs, the start (index 0) and the end (index 1) of a range, each at a
    /// value from 0 to 100 percent of the bar; the start never passes the end. Dragging the thumb
    /// nearest the touch moves it, and the listeners hear each thumb when the bar is laid out and
    /// every start, move and stop of a drag.
    /// </summary>
    public class RangeSeekBarView : View
    {
        public const int ThumbStart = 0;
        public const int ThumbEnd = 1;

        private readonly List<IOnRangeSeekBarListener> _listeners = new List<IOnRangeSeekBarListener>();
        private readonly float[] _thumbValues = { 0f, 100f };
        private readonly Paint _rangePaint = new Paint(PaintFlags.AntiAlias) { Color = Color.White };
        private readonly Paint _shadowPaint = new Paint(PaintFlags.AntiAlias) { Color = Color.Argb(150, 0, 0, 0) };
        private int _activeThumb = -1;

        public RangeSeekBarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected RangeSeekBarView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void AddOnRangeSeekBarListener(IOnRangeSeekBarListener listener)
        {
            _listeners.Add(listener);
        }

        public float GetThumbValue(int index) => _thumbValues[index];

        /// <summary>
        /// Moves a thumb, within 0 to 100 and not past the other thumb, and tells the listeners.
        /// </summary>
        public void SetThumbValue(int index, float value)
        {
            _thumbValues[index] = index == ThumbStart
                ? Math.Clamp(value, 0f, _thumbValues[ThumbEnd])
                : Math.Clamp(value, _thumbValues[ThumbStart], 100f);
            Invalidate();

            foreach (var listener in _listeners)
            {
                listener.OnSeek(this, index, _thumbValues[index]);
            }
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            foreach (var listener in _listeners)
            {
                listener.OnCreate(this, ThumbStart, _thumbValues[ThumbStart]);
                listener.OnCreate(this, ThumbEnd, _thumbValues[ThumbEnd]);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            var start = Width * _thumbValues[ThumbStart] / 100f;
            var end = Width * _thumbValues[ThumbEnd] / 100f;
            // The parts outside the range are shaded; the range itself is outlined top and bottom.
            canvas.DrawRect(0, 0, start, Height, _shadowPaint);
            canvas.DrawRect(end, 0, Width, Height, _shadowPaint);
            canvas.DrawRect(start, 0, end, 4, _rangePaint);
            canvas.DrawRect(start, Height - 4, end, Height, _rangePaint);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (Width == 0)
            {
                return false;
            }

            var value = e.GetX() * 100f / Width;
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _activeThumb = Math.Abs(value - _thumbValues[ThumbStart]) <= Math.Abs(value - _thumbValues[ThumbEnd])
                        ? ThumbStart
                        : ThumbEnd;
                    foreach (var listener in _listeners)
                    {
                        listener.OnSeekStart(this, _activeThumb, _thumbValues[_activeThumb]);
                    }
                    return true;
                case MotionEventActions.Move when _activeThumb >= 0:
                    SetThumbValue(_activeThumb, value);
                    return true;
                case MotionEventActions.Up when _activeThumb >= 0:
                case MotionEventActions.Cancel when _activeThumb >= 0:
                    foreach (var listener in _listeners)
                    {
                        listener.OnSeekStop(this, _activeThumb, _thumbValues[_activeThumb]);
                    }
                    _activeThumb = -1;
                    return true;
            }

            return false;
        }
    }
}
