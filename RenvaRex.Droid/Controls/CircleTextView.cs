/*
 * A text view that paints a filled disc with an outer ring behind its text. The disc colour, ring
 * colour and ring width come from the CircleTextView styleable attributes at construction, or
 * later from the properties, whose setters call Invalidate to request a redraw. Draw makes the
 * view square at its larger side, paints a ring-coloured disc and then a smaller disc inset by the
 * stroke width, and then lets the base class draw the text on top.
 */
using System;
using Android.Content;
using Android.Graphics;
using AndroidX.AppCompat.Widget;
using Android.Util;

namespace RenvaRex.Droid.Controls
{
    public class CircleTextView : AppCompatTextView
    {
        public CircleTextView(Context context) : base(context)
        {
            Initialize(context, null);
        }

        public CircleTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public CircleTextView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }

        /// <summary>
        /// Attributes missing from the XML leave the matching field at its default value, and the
        /// code-only constructor passes null, so nothing is read.
        /// </summary>
        private void Initialize(Context context, IAttributeSet attrs)
        {
            if (attrs != null)
            {
                Android.Content.Res.TypedArray ta = Context.ObtainStyledAttributes(attrs, Resource.Styleable.CircleTextView);

                if (ta.HasValue(Resource.Styleable.CircleTextView_cv_circleColor))
                {
                    _circleColor = ta.GetColor(Resource.Styleable.CircleTextView_cv_circleColor, 0);
                }

                if (ta.HasValue(Resource.Styleable.CircleTextView_cv_strokeColor))
                {
                    _strokeColor = ta.GetColor(Resource.Styleable.CircleTextView_cv_strokeColor, 0);
                }

                if (ta.HasValue(Resource.Styleable.CircleTextView_cv_strokeWidth))
                {
                    _strokeWidth = ta.GetDimension(Resource.Styleable.CircleTextView_cv_strokeWidth, 0);
                }
            }
        }

        public Color CircleColor
        {
            get
            {
                return _circleColor;
            }
            set
            {
                _circleColor = value;
                Invalidate();
            }
        }

        public Color StrokeColor
        {
            get
            {
                return _strokeColor;
            }
            set
            {
                _strokeColor = value;
                Invalidate();
            }
        }

        public float StrokeWidth
        {
            get
            {
                return _strokeWidth;
            }
            set
            {
                _strokeWidth = value;
                Invalidate();
            }
        }

        public override void Draw(Canvas canvas)
        {
            Paint paintColor = new Paint { Color = CircleColor, Flags = PaintFlags.AntiAlias };
            Paint paintStroke = new Paint { Color = StrokeColor, Flags = PaintFlags.AntiAlias };
            int viewWidthHalf, viewHeightHalf, lengthOfSide, radiusOfCircle;
            // The larger side sets the square; e.g. 80 wide and 120 high gives side 120, centre
            // (60,60) and radius 60.
            if (Height > Width)
            {
                lengthOfSide = Height;
            }
            else
            {
                lengthOfSide = Width;
            }
            viewWidthHalf = lengthOfSide / 2;
            viewHeightHalf = lengthOfSide / 2;
            radiusOfCircle = lengthOfSide / 2;
            // Fixes both dimensions to the chosen side, so the view is laid out as a square on the
            // following layout pass.
            SetHeight(lengthOfSide);
            SetWidth(lengthOfSide);
            
            // The ring-colour disc at full radius goes down first; the inner disc then covers all
            // of it but an edge StrokeWidth wide (radius 60 and width 4 leave an inner radius of
            // 56). Reversing the two calls would hide the inner disc.
            canvas.DrawCircle(viewWidthHalf, viewHeightHalf, radiusOfCircle, paintStroke);
            canvas.DrawCircle(viewWidthHalf, viewHeightHalf, radiusOfCircle - StrokeWidth, paintColor);
            // Called last so the text is painted over both circles.
            base.Draw(canvas);
        }
        /// <summary>
        /// Backing fields for the properties above; they are set from the attributes or through the
        /// setters.
        /// </summary>
        private Color _circleColor;
        private Color _strokeColor;
        private float _strokeWidth;
    }
}
