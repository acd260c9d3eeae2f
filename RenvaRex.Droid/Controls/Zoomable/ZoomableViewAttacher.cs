/*
 * Makes an ImageView zoomable, pannable and rotatable by driving its image matrix. Three matrices
 * cooperate: the base matrix fits the drawable to the view by scale type, and the supplementary
 * matrix holds the user's zoom, pan and rotation in view coordinates. The draw matrix is the base
 * followed by the supplementary. Touches flow from OnTouch into CustomGestureDetector, which calls
 * back OnDrag and OnScale, and into a platform GestureDetector for taps, double taps and flings.
 * Every change to the supplementary matrix goes through CheckAndDisplayMatrix, which clamps the
 * image to the view and pushes the draw matrix to the ImageView.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Java.Lang;
using Math = System.Math;

namespace RenvaRex.Droid.Controls.Zoomable
{
    /// <summary>
    /// Two listener interfaces each bring an OnFling. Only the one taking MotionEvents forwards to
    /// the fling listener; the one taking coordinates ignores the call.
    /// </summary>
    public class ZoomableViewAttacher : Java.Lang.Object, GestureDetector.IOnGestureListener, View.IOnTouchListener,
            View.IOnLayoutChangeListener, IOnGestureListener, GestureDetector.IOnDoubleTapListener
    {
        /// <summary>
        /// Scales are relative to the base fit, because GetScale reads only the supplementary
        /// matrix, so 1.0 is the drawable as the scale type fits it. The duration is in
        /// milliseconds.
        /// </summary>
        private const float DEFAULT_MAX_SCALE = 3.0f;
        private const float DEFAULT_MID_SCALE = 1.75f;
        private const float DEFAULT_MIN_SCALE = 1.0f;
        private const int DEFAULT_ZOOM_DURATION = 200;

        /// <summary>
        /// CheckMatrixBounds writes the edge states and OnDrag reads them. LEFT or TOP means the
        /// image was pulled past that view edge and held there. BOTH means the image fits within
        /// the view on that axis, and NONE means it overhangs both sides.
        /// </summary>
        private const int HORIZONTAL_EDGE_NONE = -1;
        private const int HORIZONTAL_EDGE_LEFT = 0;
        private const int HORIZONTAL_EDGE_RIGHT = 1;
        private const int HORIZONTAL_EDGE_BOTH = 2;
        private const int VERTICAL_EDGE_NONE = -1;
        private const int VERTICAL_EDGE_TOP = 0;
        private const int VERTICAL_EDGE_BOTTOM = 1;
        private const int VERTICAL_EDGE_BOTH = 2;
        private const int SINGLE_TOUCH = 1;

        /// <summary>
        /// AnimatedZoomRunnable reads these each frame, so a change also affects an animation
        /// already running.
        /// </summary>
        public int ZoomTransitionDuration { get; set; } = DEFAULT_ZOOM_DURATION;
        public IInterpolator Interpolator { get; set; } = new AccelerateDecelerateInterpolator();

        public ImageView ImageView { get; set; }
        /// <summary>
        /// Only OnScale sets this, recording whether the scale after the applied factor is above 1.
        /// </summary>
        public bool IsZoomed { get; private set; } = false;

        private float _minScale = DEFAULT_MIN_SCALE;
        private float _midScale = DEFAULT_MID_SCALE;
        private float _maxScale = DEFAULT_MAX_SCALE;
        private bool _allowParentInterceptOnEdge = true;
        private bool _blockParentIntercept;

        private Matrix _baseMatrix = new();
        private Matrix _drawMatrix = new();
        private Matrix _suppMatrix = new();
        /// <summary>
        /// GetDisplayRect reuses this rectangle and returns it to callers, so a returned rectangle
        /// is overwritten by the next call.
        /// </summary>
        private RectF _displayRect = new();
        /// <summary>
        /// Scratch buffer that GetValue fills on every call.
        /// </summary>
        private float[] _matrixValues = new float[9];
        private int _horizontalScrollEdge = HORIZONTAL_EDGE_BOTH;
        private int _verticalScrollEdge = VERTICAL_EDGE_BOTH;
        private bool _zoomEnabled = true;
        private ImageView.ScaleType _scaleType = ImageView.ScaleType.FitCenter;

        private GestureDetector _gestureDetector;
        private CustomGestureDetector _scaleDragDetector;
        private IOnMatrixChangedListener _matrixChangeListener;
        private IOnPhotoTapListener _photoTapListener;
        private IOnOutsidePhotoTapListener _outsidePhotoTapListener;
        private IOnViewTapListener _viewTapListener;
        private View.IOnClickListener _onClickListener;
        private IOnScaleChangedListener _scaleChangeListener;
        private IOnViewDragListener _onViewDragListener;
        private IOnFlingListener _flingListener;
        private float _baseRotation;

        public ZoomableViewAttacher(ImageView imageView)
        {
            ImageView = imageView;
            imageView.SetOnTouchListener(this);
            imageView.AddOnLayoutChangeListener(this);
            // In the designer's edit mode, the listeners are attached but the detectors are not
            // created; OnTouch's null checks tolerate their absence.
            if (imageView.IsInEditMode)
                return;
            _baseRotation = 0.0f;
            _scaleDragDetector = new CustomGestureDetector(imageView.Context, this);
            _gestureDetector = new GestureDetector(ImageView.Context, this);
            _gestureDetector.SetOnDoubleTapListener(this);
        }

        /// <summary>
        /// The click and view-tap listeners fire for every confirmed tap. The photo-tap listener
        /// gets coordinates normalised to the displayed image: if the image starts at Left 100 and
        /// is 400 wide, a tap at x 300 gives 0.5. Returns true only for taps inside the image.
        /// </summary>
        public bool OnSingleTapConfirmed(MotionEvent e)
        {
            _onClickListener?.OnClick(ImageView);

            RectF displayRect = GetDisplayRect();
            var x = e.GetX();
            var y = e.GetY();

            _viewTapListener?.OnViewTap(ImageView, x, y);
            if (displayRect != null)
            {
                if (displayRect.Contains(x, y))
                {
                    float xResult = (x - displayRect.Left) / displayRect
                            .Width();
                    float yResult = (y - displayRect.Top) / displayRect
                            .Height();
                    _photoTapListener?.OnPhotoTap(ImageView, xResult, yResult);
                    return true;
                }
                else
                {
                    _outsidePhotoTapListener?.OnOutsidePhotoTap(ImageView);
                }
            }
            return false;
        }

        /// <summary>
        /// Cycles through the three zoom levels around the tap point, animated. Below medium it
        /// goes to medium, from medium up to below maximum it goes to maximum, and otherwise it
        /// returns to minimum, so with the defaults 1 goes to 1.75, then 3, then back to 1. Each
        /// target lies within the range that SetScale checks.
        /// </summary>
        public bool OnDoubleTap(MotionEvent ev)
        {
            try
            {
                float scale = GetScale();
                float x = ev.GetX();
                float y = ev.GetY();
                if (scale < GetMediumScale())
                {
                    SetScale(GetMediumScale(), x, y, true);
                }
                else if (scale >= GetMediumScale() && scale < GetMaximumScale())
                {
                    SetScale(GetMaximumScale(), x, y, true);
                }
                else
                {
                    SetScale(GetMinimumScale(), x, y, true);
                }
            }
            catch (ArrayIndexOutOfBoundsException)
            {
            }
            return true;
        }

        public bool OnDoubleTapEvent(MotionEvent e)
        {
            return false;
        }

        public void OnDrag(float dx, float dy)
        {
            if (_scaleDragDetector.IsScaling())
            {
                return; // Do not drag if we are already scaling
            }
            _onViewDragListener?.OnDrag(dx, dy);

            // The translation is applied in view coordinates and then clamped, so dragging past an
            // edge is undone and the scroll-edge fields record which edge was hit.
            _suppMatrix.PostTranslate(dx, dy);
            CheckAndDisplayMatrix();

            var parent = ImageView.Parent;

            // Hands the gesture back to the parent when the image already rests at an edge and the
            // finger keeps pushing toward it. At the left edge that is a rightward move of at
            // least 1 px, and at the right edge a leftward one; top and bottom work alike. An
            // image no wider than the view always releases. While scaling, while blocked, or when
            // edge intercept is disallowed, the parent is explicitly told not to intercept.
            if (_allowParentInterceptOnEdge
                    && !_scaleDragDetector.IsScaling() && !_blockParentIntercept)
            {
                if ((_horizontalScrollEdge == HORIZONTAL_EDGE_BOTH)
                        || (_horizontalScrollEdge == HORIZONTAL_EDGE_LEFT && dx >= 1f)
                        || (_horizontalScrollEdge == HORIZONTAL_EDGE_RIGHT && dx <= -1f)
                        || (_verticalScrollEdge == VERTICAL_EDGE_TOP && dy >= 1f)
                        || (_verticalScrollEdge == VERTICAL_EDGE_BOTTOM && dy <= -1f))
                {
                    parent?.RequestDisallowInterceptTouchEvent(false);
                }
            }
            else
            {
                parent?.RequestDisallowInterceptTouchEvent(true);
            }
        }

        /// <summary>
        /// Flings from CustomGestureDetector are ignored; the fling listener is served by the
        /// OnFling overload taking MotionEvents.
        /// </summary>
        public void OnFling(float startX, float startY, float velocityX, float velocityY)
        {
            // Do nothing;
        }

        /// <summary>
        /// Scaling up is refused once the scale has reached the maximum, but the step that crosses
        /// it is accepted. So a pinch can overshoot: at 2.9 with factor 1.1 the scale becomes 3.19,
        /// and the snap-back in OnTouch returns it to 3 on release. Scaling down has no lower limit
        /// here and is likewise corrected on release.
        /// </summary>
        public void OnScale(float scaleFactor, float focusX, float focusY)
        {
            if ((GetScale() < _maxScale || scaleFactor < 1f))
            {
                IsZoomed = GetScale() * scaleFactor > 1f;
                _scaleChangeListener?.OnScaleChange(IsZoomed, scaleFactor, focusX, focusY);
                // Because the supplementary matrix works in view coordinates, scaling around the
                // focus keeps the point under the fingers in place.
                _suppMatrix.PostScale(scaleFactor, scaleFactor, focusX, focusY);
                CheckAndDisplayMatrix();
            }
        }

        /// <summary>
        /// Replacing the double-tap listener removes this attacher's own double-tap zoom cycle.
        /// </summary>
        public void SetOnDoubleTapListener(GestureDetector.IOnDoubleTapListener newOnDoubleTapListener)
        {
            _gestureDetector.SetOnDoubleTapListener(newOnDoubleTapListener);
        }

        public void SetOnScaleChangeListener(IOnScaleChangedListener onScaleChangeListener)
        {
            _scaleChangeListener = onScaleChangeListener;
        }

        public void SetOnFlingListener(IOnFlingListener onSingleFlingListener)
        {
            _flingListener = onSingleFlingListener;
        }

        public bool IsZoomEnabled()
        {
            return _zoomEnabled;
        }

        /// <summary>
        /// Clamps the supplementary matrix first so the rectangle reflects the corrected position.
        /// Returns null when there is no drawable.
        /// </summary>
        public RectF GetDisplayRect()
        {
            CheckMatrixBounds();
            return GetDisplayRect(GetDrawMatrix());
        }

        /// <summary>
        /// Replaces the user transform wholesale, and the result is still clamped to the view.
        /// Nothing changes when there is no drawable.
        /// </summary>
        public bool SetDisplayMatrix(Matrix finalMatrix)
        {
            if (finalMatrix == null)
            {
                throw new IllegalArgumentException("Matrix cannot be null");
            }

            if (ImageView.Drawable == null)
            {
                return false;
            }
            _suppMatrix.Set(finalMatrix);
            CheckAndDisplayMatrix();

            return true;
        }

        public void SetBaseRotation(float degrees)
        {
            // The modulo keeps the angle within (-360, 360), so 450 becomes 90. For the Fit scale
            // types, Update rebuilds the base fit, which swaps the drawable's width and height for
            // angles that are not a multiple of 180.
            _baseRotation = degrees % 360;
            Update();
            SetRotationBy(_baseRotation);
            CheckAndDisplayMatrix();
        }

        public void SetRotationTo(float degrees)
        {
            // SetRotate replaces the whole supplementary matrix, so any zoom, pan and earlier
            // rotation are discarded.
            _suppMatrix.SetRotate(degrees % 360);
            CheckAndDisplayMatrix();
        }

        public void SetRotationBy(float degrees)
        {
            // PostRotate turns about the view origin; the clamp that follows re-centres or
            // re-aligns the image.
            _suppMatrix.PostRotate(degrees % 360);
            CheckAndDisplayMatrix();
        }

        public float GetMinimumScale()
        {
            return _minScale;
        }

        public float GetMediumScale()
        {
            return _midScale;
        }

        public float GetMaximumScale()
        {
            return _maxScale;
        }

        /// <summary>
        /// The length of the first column does not change with rotation: scale 2 rotated by 90
        /// degrees has MscaleX 0 and MskewY 2, which gives 2. Only the supplementary matrix is
        /// read, so the value is relative to the base fit.
        /// </summary>
        public float GetScale()
        {
            return (float)Math.Sqrt(Math.Pow(GetValue(_suppMatrix, Matrix.MscaleX), 2)
                    + Math.Pow(GetValue(_suppMatrix, Matrix.MskewY), 2));
        }

        public ImageView.ScaleType GetScaleType()
        {
            return _scaleType;
        }

        public void OnLayoutChange(View v, int left, int top, int right,
                                            int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            // Rebuilds the base fit only when the view's bounds actually changed. Doing so resets
            // the user's zoom, pan and rotation to the base rotation.
            if (left != oldLeft || top != oldTop || right != oldRight
                    || bottom != oldBottom)
            {
                UpdateBaseMatrix(ImageView.Drawable);
            }
        }

        public bool OnTouch(View v, MotionEvent ev)
        {
            // Returns whether any stage consumed the event. With zooming disabled or no drawable,
            // it returns false without feeding the detectors.
            bool handled = false;

            if (_zoomEnabled && Util.HasDrawable((ImageView)v))
            {
                switch (ev.Action)
                {
                    case MotionEventActions.Down:
                        // Claims the gesture up front; OnDrag later releases it to the parent at
                        // image edges.
                        v.Parent?.RequestDisallowInterceptTouchEvent(true);
                        break;
                    case MotionEventActions.Cancel:
                    case MotionEventActions.Up:
                        // If the user has zoomed less than Min Scale, zoom back
                        // to Min Scale
                        if (GetScale() < _minScale)
                        {
                            RectF rect = GetDisplayRect();
                            if (rect != null)
                            {
                                v.Post(new AnimatedZoomRunnable(this, GetScale(), _minScale, rect.CenterX(),
                                        rect.CenterY()));
                                handled = true;
                            }
                            // If the user has zoomed greater than Max Scale, zoom
                            // back to Max Scale
                        }
                        else if (GetScale() > _maxScale)
                        {
                            RectF rect = GetDisplayRect();
                            if (rect != null)
                            {
                                v.Post(new AnimatedZoomRunnable(this, GetScale(), _maxScale, rect.CenterX(),
                                        rect.CenterY()));
                                handled = true;
                            }
                        }
                        break;
                }

                // Try the Scale/Drag detector
                if (_scaleDragDetector != null)
                {
                    // OnDrag runs inside the detector call below, so it reads the block flag
                    // computed for the previous event. The flag is true only when an event neither
                    // starts, continues nor ends a scale or drag, which makes the first drag step
                    // keep the parent from intercepting. The detector's result also overwrites the
                    // snap-back value of handled.
                    bool wasScaling = _scaleDragDetector.IsScaling();
                    bool wasDragging = _scaleDragDetector.IsDragging();

                    handled = _scaleDragDetector.OnTouchEvent(ev);

                    bool didntScale = !wasScaling && !_scaleDragDetector.IsScaling();
                    bool didntDrag = !wasDragging && !_scaleDragDetector.IsDragging();

                    _blockParentIntercept = didntScale && didntDrag;
                }

                // The platform detector is fed after the scale/drag detector and can only turn
                // handled on.
                if (_gestureDetector?.OnTouchEvent(ev) == true)
                {
                    handled = true;
                }

            }
            return handled;
        }

        public void SetAllowParentInterceptOnEdge(bool allow)
        {
            _allowParentInterceptOnEdge = allow;
        }

        public void SetMinimumScale(float minimumScale)
        {
            Util.CheckZoomLevels(minimumScale, _midScale, _maxScale);
            _minScale = minimumScale;
        }

        public void SetMediumScale(float mediumScale)
        {
            Util.CheckZoomLevels(_minScale, mediumScale, _maxScale);
            _midScale = mediumScale;
        }

        public void SetMaximumScale(float maximumScale)
        {
            Util.CheckZoomLevels(_minScale, _midScale, maximumScale);
            _maxScale = maximumScale;
        }

        /// <summary>
        /// Validates all three levels together, so the levels can move in one step where the single
        /// setters would reject an intermediate order. From the defaults 1, 1.75 and 3, setting the
        /// minimum to 2 alone throws, but 2, 3 and 5 together succeed.
        /// </summary>
        public void SetScaleLevels(float minimumScale, float mediumScale, float maximumScale)
        {
            Util.CheckZoomLevels(minimumScale, mediumScale, maximumScale);
            _minScale = minimumScale;
            _midScale = mediumScale;
            _maxScale = maximumScale;
        }

        public void SetOnClickListener(View.IOnClickListener listener)
        {
            _onClickListener = listener;
        }

        public void SetOnMatrixChangeListener(IOnMatrixChangedListener listener)
        {
            _matrixChangeListener = listener;
        }

        public void SetOnPhotoTapListener(IOnPhotoTapListener listener)
        {
            _photoTapListener = listener;
        }

        public void SetOnOutsidePhotoTapListener(IOnOutsidePhotoTapListener outsidePhotoTapListener)
        {
            _outsidePhotoTapListener = outsidePhotoTapListener;
        }

        public void SetOnViewTapListener(IOnViewTapListener listener)
        {
            _viewTapListener = listener;
        }

        public void SetOnViewDragListener(IOnViewDragListener listener)
        {
            _onViewDragListener = listener;
        }

        public void SetScale(float scale)
        {
            SetScale(scale, false);
        }

        public void SetScale(float scale, bool animate)
        {
            // The focal point is half of the view's Right and Bottom coordinates, computed with
            // integer division.
            SetScale(scale, (ImageView.Right / 2), (ImageView.Bottom / 2),
                    animate);
        }

        public void SetScale(float scale, float focalX, float focalY,
                                      bool animate)
        {
            // Throws when the target lies outside the minimum to maximum range. The immediate path
            // calls Matrix.SetScale, which replaces the supplementary matrix and so drops pan and
            // rotation. The animated path multiplies the current matrix step by step and keeps
            // them.
            if (scale < _minScale || scale > _maxScale)
            {
                throw new IllegalArgumentException("Scale must be within the range of minScale and maxScale");
            }
            if (animate)
            {
                ImageView.Post(new AnimatedZoomRunnable(this, GetScale(), scale, focalX, focalY));
            }
            else
            {
                _suppMatrix.SetScale(scale, scale, focalX, focalY);
                CheckAndDisplayMatrix();
            }
        }

        public void SetZoomInterpolator(IInterpolator interpolator)
        {
            Interpolator = interpolator;
        }

        public void SetScaleType(ImageView.ScaleType scaleType)
        {
            // Null and unchanged types are ignored. A new type rebuilds the base fit, which resets
            // the user transform.
            if (Util.IsSupportedScaleType(scaleType) && scaleType != _scaleType)
            {
                _scaleType = scaleType;

                // Finally update
                Update();
            }
        }

        public bool IsZoomable()
        {
            return _zoomEnabled;
        }

        public void SetZoomable(bool zoomable)
        {
            // Disabling clears the user transform but keeps the existing base matrix; enabling
            // rebuilds the base from the current drawable.
            _zoomEnabled = zoomable;
            Update();
        }

        public void Update()
        {
            if (_zoomEnabled)
            {
                // Update the base matrix using the current drawable
                UpdateBaseMatrix(ImageView.Drawable);
            }
            else
            {
                // Reset the Matrix...
                ResetMatrix();
            }
        }

        public void GetDisplayMatrix(Matrix matrix)
        {
            matrix.Set(GetDrawMatrix());
        }

        public void GetSuppMatrix(Matrix matrix)
        {
            matrix.Set(_suppMatrix);
        }

        private Matrix GetDrawMatrix()
        {
            // The base is applied first and the supplementary after it, so user transforms act in
            // view coordinates. The shared instance is rebuilt on each call and returned directly.
            _drawMatrix.Set(_baseMatrix);
            _drawMatrix.PostConcat(_suppMatrix);
            return _drawMatrix;
        }

        public Matrix GetImageMatrix()
        {
            // Returns the draw matrix as last built, without rebuilding it.
            return _drawMatrix;
        }

        private float GetValue(Matrix matrix, int whichValue)
        {
            matrix.GetValues(_matrixValues);
            return _matrixValues[whichValue];
        }

        private void ResetMatrix()
        {
            // Clears the user transform and reapplies the base rotation, which clamps and
            // displays. It then pushes the draw matrix and clamps again.
            _suppMatrix.Reset();
            SetRotationBy(_baseRotation);
            SetImageViewMatrix(GetDrawMatrix());
            CheckMatrixBounds();
        }

        public void SetImageViewMatrix(Matrix matrix)
        {
            // Publishes the matrix to the view, then passes the matrix listener the displayed
            // rectangle, which is the shared instance.
            ImageView.ImageMatrix = matrix;
            // Call MatrixChangedListener if needed
            if (_matrixChangeListener != null)
            {
                RectF displayRect = GetDisplayRect(matrix);
                if (displayRect != null)
                {
                    _matrixChangeListener.OnMatrixChanged(displayRect);
                }
            }
        }

        private void CheckAndDisplayMatrix()
        {
            // This is how user changes reach the view. CheckMatrixBounds returns false only
            // without a drawable, and then the view's matrix is left as it was.
            if (CheckMatrixBounds())
            {
                SetImageViewMatrix(GetDrawMatrix());
            }
        }

        private RectF GetDisplayRect(Matrix matrix)
        {
            Drawable drawable = ImageView.Drawable;
            if (drawable != null)
            {
                // Maps the drawable's intrinsic bounds through the matrix into view coordinates.
                _displayRect.Set(0, 0, drawable.IntrinsicWidth,
                        drawable.IntrinsicHeight);
                matrix.MapRect(_displayRect);
                return _displayRect;
            }
            return null;
        }

        private void UpdateBaseMatrix(Drawable drawable)
        {
            if (drawable == null)
            {
                return;
            }

            // View sizes exclude padding, and the base fit is computed against that content area.
            float viewWidth = GetImageViewWidth(ImageView);
            float viewHeight = GetImageViewHeight(ImageView);
            int drawableWidth = drawable.IntrinsicWidth;
            int drawableHeight = drawable.IntrinsicHeight;

            _baseMatrix.Reset();

            float widthScale = viewWidth / drawableWidth;
            float heightScale = viewHeight / drawableHeight;

            // Center translates without scaling: a 500×500 drawable in a 1000×800 view moves by
            // 250, 150. CenterCrop takes the larger axis ratio, so the view is filled and the rest
            // is cropped. CenterInside takes the smaller ratio capped at 1, so it never enlarges.
            if (_scaleType == ImageView.ScaleType.Center)
            {
                _baseMatrix.PostTranslate((viewWidth - drawableWidth) / 2F, (viewHeight - drawableHeight) / 2F);

            }
            else if (_scaleType == ImageView.ScaleType.CenterCrop)
            {
                float scale = Math.Max(widthScale, heightScale);
                _baseMatrix.PostScale(scale, scale);
                _baseMatrix.PostTranslate((viewWidth - drawableWidth * scale) / 2F,
                        (viewHeight - drawableHeight * scale) / 2F);

            }
            else if (_scaleType == ImageView.ScaleType.CenterInside)
            {
                float scale = Math.Min(1.0f, Math.Min(widthScale, heightScale));
                _baseMatrix.PostScale(scale, scale);
                _baseMatrix.PostTranslate((viewWidth - drawableWidth * scale) / 2F,
                        (viewHeight - drawableHeight * scale) / 2F);

            }
            else
            {
                // The Fit types map the drawable rectangle into the view with SetRectToRect. When
                // the base rotation is not a multiple of 180 degrees, the source has width and
                // height swapped to match the rotated shape. Any other scale type leaves the base
                // matrix at identity.
                RectF source = new RectF(0, 0, drawableWidth, drawableHeight);
                RectF destination = new RectF(0, 0, viewWidth, viewHeight);

                if ((int)_baseRotation % 180 != 0)
                {
                    source = new RectF(0, 0, drawableHeight, drawableWidth);
                }

                if (_scaleType == ImageView.ScaleType.FitCenter)
                {
                    _baseMatrix.SetRectToRect(source, destination, Matrix.ScaleToFit.Center);
                }
                else if (_scaleType == ImageView.ScaleType.FitStart)
                {
                    _baseMatrix.SetRectToRect(source, destination, Matrix.ScaleToFit.Start);
                }
                else if (_scaleType == ImageView.ScaleType.FitEnd)
                {
                    _baseMatrix.SetRectToRect(source, destination, Matrix.ScaleToFit.End);
                }
                else if (_scaleType == ImageView.ScaleType.FitXy)
                {
                    _baseMatrix.SetRectToRect(source, destination, Matrix.ScaleToFit.Fill);
                }
            }

            // Each rebuild of the base discards the user's zoom and pan.
            ResetMatrix();
        }

        private bool CheckMatrixBounds()
        {
            // Corrects the supplementary matrix so the image leaves no avoidable gap, and records
            // per axis which edges it rests against for OnDrag.
            RectF rect = GetDisplayRect(GetDrawMatrix());
            if (rect == null)
            {
                return false;
            }

            float height = rect.Height(), width = rect.Width();
            float deltaX = 0, deltaY = 0;

            int viewHeight = GetImageViewHeight(ImageView);
            // An image that fits vertically is aligned to the top for FitStart, to the bottom for
            // FitEnd, and centred otherwise. With an 800 px view and a 600 px image at top 50,
            // centring moves it by 100 − 50 = 50. An image that overhangs has any gap at the top
            // or bottom closed by pulling that edge flush.
            if (height <= viewHeight)
            {
                if (_scaleType == ImageView.ScaleType.FitStart)
                {
                    deltaY = -rect.Top;
                }
                else if (_scaleType == ImageView.ScaleType.FitEnd)
                {
                    deltaY = viewHeight - height - rect.Top;
                }
                else
                {
                    deltaY = (viewHeight - height) / 2 - rect.Top;
                }
                _verticalScrollEdge = VERTICAL_EDGE_BOTH;
            }
            else if (rect.Top > 0)
            {
                _verticalScrollEdge = VERTICAL_EDGE_TOP;
                deltaY = -rect.Top;
            }
            else if (rect.Bottom < viewHeight)
            {
                _verticalScrollEdge = VERTICAL_EDGE_BOTTOM;
                deltaY = viewHeight - rect.Bottom;
            }
            else
            {
                _verticalScrollEdge = VERTICAL_EDGE_NONE;
            }

            int viewWidth = GetImageViewWidth(ImageView);
            // Horizontal handling mirrors the vertical: a 1200 px image in a 1000 px view at Left
            // 30 is moved by −30 and marked as resting on the left edge.
            if (width <= viewWidth)
            {
                if (_scaleType == ImageView.ScaleType.FitStart)
                {
                    deltaX = -rect.Left;
                }
                else if (_scaleType == ImageView.ScaleType.FitEnd)
                {
                    deltaX = viewWidth - width - rect.Left;
                }
                else
                {
                    deltaX = (viewWidth - width) / 2 - rect.Left;
                }
                _horizontalScrollEdge = HORIZONTAL_EDGE_BOTH;
            }
            else if (rect.Left > 0)
            {
                _horizontalScrollEdge = HORIZONTAL_EDGE_LEFT;
                deltaX = -rect.Left;
            }
            else if (rect.Right < viewWidth)
            {
                deltaX = viewWidth - rect.Right;
                _horizontalScrollEdge = HORIZONTAL_EDGE_RIGHT;
            }
            else
            {
                _horizontalScrollEdge = HORIZONTAL_EDGE_NONE;
            }
            // Finally actually translate the matrix
            _suppMatrix.PostTranslate(deltaX, deltaY);
            return true;
        }

        private int GetImageViewWidth(ImageView imageView)
        {
            // Content size inside the padding, the area the image is fitted and clamped to.
            return imageView.Width - imageView.PaddingLeft - imageView.PaddingRight;
        }

        private int GetImageViewHeight(ImageView imageView)
        {
            return imageView.Height - imageView.PaddingTop - imageView.PaddingBottom;
        }

        public bool OnDown(MotionEvent e)
        {
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX,
                                 float velocityY)
        {
            // Forwards only when a fling listener is set, the scale is at most 1 (the default
            // minimum, not the configured one), and both events have a single pointer. Otherwise
            // the fling is left unhandled.
            if (_flingListener != null)
            {
                if (GetScale() > DEFAULT_MIN_SCALE)
                {
                    return false;
                }
                if (e1.PointerCount > SINGLE_TOUCH
                        || e2.PointerCount > SINGLE_TOUCH)
                {
                    return false;
                }
                return _flingListener.OnFling(e1, e2, velocityX, velocityY);
            }
            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
            // Do nothing
        }

        /// <summary>
        /// Panning comes from CustomGestureDetector's drag path, so this only reports the scroll as
        /// consumed.
        /// </summary>
        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX,
                                  float distanceY)
        {
            // Do nothing
            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
            // Do nothing
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            // Dont do anything
            return true;
        }
    }
}
