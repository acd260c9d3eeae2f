/*
 * Image view that clips its drawing either to a full ellipse or to a rectangle with selectable
 * rounded corners. OnSizeChanged rebuilds both clip paths from the new bounds, and the Radius
 * setter rebuilds the corner path from the current bounds. OnDraw picks the path: the ellipse
 * while IsRound is true, otherwise the corner path when Radius is positive, otherwise no clip.
 * SetImageStyle switches between these modes and recomputes the width from the layout height.
 */
using System;
using AndroidX.AppCompat.Widget;
using Android.Content;
using Android.Util;
using Android.Graphics;
using Path = Android.Graphics.Path;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core;
using Android.Widget;
using Android.Views;
using Android.OS;

namespace RenvaRex.Droid.Controls
{
    public class RoundImageView : AppCompatImageView
    {
        /// <summary>
        /// flag used to set if round image or not
        /// </summary>
        public bool IsRound { get; set; } = true;

        /// <summary>
        /// Backing field read by GetCorners. A zero or negative value leaves IsRound and the corner
        /// path as they were.
        /// </summary>
        private int _radius;
        /// <summary>
        /// Radius useed when round control is not used
        /// </summary>
        public int Radius
        {
            get => _radius;
            set
            {
                _radius = value;
                // A positive radius also turns off the full-ellipse clip. Before the first size
                // change _rect is empty, so this path is rebuilt again in OnSizeChanged.
                if (_radius > 0) 
                {
                    IsRound = false;
                    _pathRadius.Reset();
                    _pathRadius.AddRoundRect(_rect, GetCorners(), Path.Direction.Cw);
                }
                    
            }
        }

        /// <summary>
        /// Flags for widht radius
        /// </summary>
        public bool ApplyToTopLeft { get; set; } = true;
        public bool ApplyToTopRight { get; set; } = true;
        public bool ApplyToBottomRigth { get; set; } = true;
        public bool ApplyToBottomLeft { get; set; } = true;

        /// <summary>
        /// Bounds of the view, replaced on every size change and shared by both clip paths.
        /// </summary>
        private RectF _rect = new();
        private Path _pathRound = new();
        private Path _pathRadius = new();
        public RoundImageView(Context context) : base(context)
        {
            Initialize();
        }

        public RoundImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public RoundImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            _pathRound = new Path();
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            _rect = new RectF(0, 0, w, h);
            _pathRound.Reset();
            // Radii of half the width and half the height turn the rounded rectangle into an
            // ellipse. For example, a 100 by 60 view gets radii 50 and 30, and the result is a
            // circle only when the view is square.
            _pathRound.AddRoundRect(_rect, w / 2, h / 2, Path.Direction.Cw);

            _pathRadius.Reset();
            _pathRadius.AddRoundRect(_rect, GetCorners(), Path.Direction.Cw);
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (IsRound)
            {
                canvas.ClipPath(_pathRound);
            }
            else if (Radius > 0) 
            {
                canvas.ClipPath(_pathRadius);
            }
            
            // The clip is set before the base draws, so image pixels outside the chosen path are
            // not painted.
            base.OnDraw(canvas);
        }

        private float[] GetCorners()
        {
            // AddRoundRect takes eight values here, an x and a y radius per corner, in the order
            // top-left, top-right, bottom-right, bottom-left. A corner whose flag is false gets 0
            // and stays square.
            return new float[] {
            ApplyToTopLeft ? _radius : 0, ApplyToTopLeft ? _radius : 0,
            ApplyToTopRight ? _radius : 0, ApplyToTopRight ? _radius : 0,
            ApplyToBottomRigth ? _radius : 0, ApplyToBottomRigth ? _radius : 0,
            ApplyToBottomLeft ? _radius : 0, ApplyToBottomLeft ? _radius : 0
        };
        }

        public void SetImageStyle(ImageStyle imageStyle, int wideRadius)
        {
            switch (imageStyle)
            {
                case ImageStyle.Round:
                    IsRound = true;
                    break;
                case ImageStyle.Wide:
                    IsRound = false;
                    Radius = wideRadius;
                    var wideParams = LayoutParameters;
                    // The width becomes three halves of the height with integer division. For
                    // example, a height of 101 gives 303 / 2 = 151.
                    wideParams.Width = (wideParams.Height * 3) / 2;
                    LayoutParameters = wideParams;
                    break;
                case ImageStyle.Wide16by9:
                    IsRound = false;
                    Radius = wideRadius;
                    var wide16by9Params = LayoutParameters;
                    // 16:9 ratio, so a height of 90 gives a width of 160.
                    wide16by9Params.Width = (wide16by9Params.Height * 16) / 9;
                    LayoutParameters = wide16by9Params;
                    break;
                case ImageStyle.Square:
                // Neither square style sets a radius here. The corner clip applies only if Radius
                // is positive from an earlier or later assignment.
                case ImageStyle.SquareRoundRect:
                    IsRound = false;
                    var squareParams = LayoutParameters;
                    squareParams.Width = squareParams.Height;
                    LayoutParameters = squareParams;
                    break;
                default:
                    RenvaRexLogger.Instance.Error($"There is no image style implementation for {imageStyle}");
                    break;
            }

            //circle outline clipping for android Lollipop (API 21) and above
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // The view's outline also clips its content, in addition to the path clip in
                // OnDraw.
                ClipToOutline = true;
            }

        } 
    }
}
