/*
 * Draws a ring-shaped progress indicator: a full background circle, then an arc that starts at the
 * top and sweeps the progress fraction times 360 degrees. Constructors that receive layout
 * attributes first create the paints and the arc rectangle, then replace the default color,
 * progress and stroke width with attribute values. OnSizeChanged fits the arc rectangle to the
 * view, and OnDraw reads the shared fields on every draw, so each property setter only stores its
 * value and calls Invalidate.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace RenvaRex.Droid.Controls
{
    public class CircularProgressView : View
    {
        private Color _progressColor = Color.ParseColor("#E9B550");
        private Color _backgroundColor = Color.ParseColor("#E3E6E7");
        private float _strokeWidth = 20;
        private Paint? _backgroundPaint;
        private Paint? _progressPaint;
        private RectF? _arcRect;
        private float _progress = 0f;

        public Color ProgressColor
        {
            get => _progressColor;
            set
            {
                _progressColor = value;
                Invalidate();
            }
        }

        public Color BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                _backgroundColor = value;
                Invalidate();
            }
        }

        public float Progress
        {
            get => _progress;
            set
            {
                // Clamps to the 0..1 range, so 1.5 becomes 1 and -0.2 becomes 0, which keeps the
                // sweep within one full circle.
                _progress = Math.Max(0, Math.Min(1, value));
                Invalidate();
            }
        }

        public float StrokeWidth
        {
            get => _strokeWidth;
            set
            {
                _strokeWidth = value;
                Invalidate();
            }
        }

        public CircularProgressView(Context context) : base(context)
        {
            Initialize();
        }

        public CircularProgressView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
            // Initialize runs first so the paints and rectangle exist; LoadAttributes then
            // overwrites the field defaults.
            LoadAttributes(context, attrs);
        }

        public CircularProgressView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
            LoadAttributes(context, attrs);
        }

        protected CircularProgressView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        private void Initialize()
        {
            _backgroundPaint = new Paint(PaintFlags.AntiAlias)
            {
                StrokeCap = Paint.Cap.Round
            };
            _backgroundPaint.SetStyle(Paint.Style.Stroke);

            _progressPaint = new Paint(PaintFlags.AntiAlias)
            {
                StrokeCap = Paint.Cap.Round
            };
            _progressPaint.SetStyle(Paint.Style.Stroke);

            _arcRect = new RectF();
        }

        /// <summary>
        /// Each attribute is read with the current field value as the fallback, so an attribute
        /// missing from the layout keeps its field default; fields are written directly, without
        /// going through the setters or Invalidate.
        /// </summary>
        private void LoadAttributes(Context context, IAttributeSet? attrs)
        {
            Android.Content.Res.TypedArray? typedArray = null;

            try
            {
                typedArray = context.Theme!.ObtainStyledAttributes(
                    attrs,
                    Resource.Styleable.CircularProgressView,
                    0, 0);

                _progressColor = typedArray.GetColor(
                    Resource.Styleable.CircularProgressView_progressColor,
                    (int)_progressColor);

                _backgroundColor = typedArray.GetColor(
                    Resource.Styleable.CircularProgressView_backgroundColor,
                    (int)_backgroundColor);

                _progress = typedArray.GetFloat(
                    Resource.Styleable.CircularProgressView_progress,
                    _progress);

                // GetDimension returns pixels, so a dp or sp value from the layout arrives already
                // converted.
                _strokeWidth = typedArray.GetDimension(
                    Resource.Styleable.CircularProgressView_strokeWidth,
                    _strokeWidth);
            }
            finally
            {
                // Recycle hands the TypedArray back to the system after use; the null check covers
                // a failed ObtainStyledAttributes call.
                typedArray?.Recycle();
            }
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            var centerX = w / 2f;
            var centerY = h / 2f;
            // Half the stroke is subtracted because the stroke is centered on the arc path, which
            // keeps it inside the view; for a 200x300 view with stroke 20, the center is
            // (100,150), the radius is 100-10=90, and the rectangle runs from (10,60) to
            // (190,240).
            var radius = Math.Min(centerX, centerY) - (_strokeWidth / 2);

            _arcRect!.Set(
                centerX - radius,
                centerY - radius,
                centerX + radius,
                centerY + radius);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // Draw background circle
            _backgroundPaint!.Color = _backgroundColor;
            _backgroundPaint.StrokeWidth = _strokeWidth;
            // In Canvas angles 0 points right, so -90 starts at the top; a 360 sweep with
            // useCenter false draws a complete ring rather than a filled wedge.
            canvas.DrawArc(_arcRect!, -90, 360, false, _backgroundPaint);

            // Draw progress arc
            if (_progress > 0)
            {
                _progressPaint!.Color = _progressColor;
                _progressPaint.StrokeWidth = _strokeWidth;

                // A positive sweep runs clockwise, so progress 0.25 gives 90 degrees, from the top
                // round to the right; with zero progress only the background ring is drawn.
                var sweepAngle = _progress * 360f;
                canvas.DrawArc(_arcRect!, -90, sweepAngle, false, _progressPaint);
            }
        }
    }
}
