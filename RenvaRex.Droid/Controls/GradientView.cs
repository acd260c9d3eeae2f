/*
 * Fills the view with a horizontal linear gradient from its left edge to its right edge. Setting
 * Colors or Positions, and every size change, rebuilds the shader into one anti-aliased fill paint
 * and requests a redraw. Once a gradient exists, OnDraw paints a full-size rectangle with that
 * paint.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace RenvaRex.Droid.Controls
{
    public class GradientView : View
    {
        private LinearGradient _gradient;
        private Paint _paint;
        private int[] _colors;
        private float[] _positions;

        public int[] Colors
        {
            get => _colors;
            set
            {
                _colors = value;
                UpdateGradient();
            }
        }

        public float[] Positions
        {
            get => _positions;
            set
            {
                _positions = value;
                UpdateGradient();
            }
        }

        public GradientView(Context context) : base(context)
        {
            Initialize();
        }

        public GradientView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public GradientView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        protected GradientView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void Initialize()
        {
            _paint = new Paint(PaintFlags.AntiAlias);
            _paint.SetStyle(Paint.Style.Fill);
        }

        private void UpdateGradient()
        {
            // Width is built into the shader, so OnSizeChanged must rebuild it; a gradient created
            // before layout spans zero width until then. Positions may be null for evenly spaced
            // colors; otherwise it needs one entry per color.
            if (_colors != null && _colors.Length > 0)
            {
                _gradient = new LinearGradient(0f, 0f, Width, 0f, _colors, _positions, Shader.TileMode.Clamp);
                _paint.SetShader(_gradient);
                Invalidate();
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            // Nothing is drawn until Colors has been set to a non-empty array.
            if (_gradient != null)
            {
                canvas.DrawRect(0f, 0f, Width, Height, _paint);
            }
            base.OnDraw(canvas);
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            UpdateGradient();
        }

        protected override void Dispose(bool disposing)
        {
            // The shader and paint are disposed only on the explicit path, not when called from
            // the finalizer.
            if (disposing)
            {
                _gradient?.Dispose();
                _paint?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
