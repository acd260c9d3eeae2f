/*
 * Image view whose zoom, pan, rotation, scale levels and touch listeners are all delegated to a
 * ZoomableViewAttacher created in Init after the base constructor. The view itself always draws
 * with the Matrix scale type, while the scale type the caller asks for is kept by the attacher.
 * Any change of image or frame calls Update so the attacher can recompute its matrices. Scale-type
 * requests that arrive before the attacher exists are buffered and replayed once it is created.
 */
using Android.Annotation;
using AndroidX.AppCompat.Widget;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Uri = Android.Net.Uri;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace RenvaRex.Droid.Controls.Zoomable
{
    public class ZoomableImageView : AppCompatImageView
    {
        /// <summary>
        /// Null until Init runs; members that use it without a null check assume construction has
        /// finished.
        /// </summary>
        ZoomableViewAttacher _attacher;

        /// <summary>
        /// Stores a scale type requested while _attacher is still null, such as during the base
        /// constructor, until Init can apply it.
        /// </summary>
        ImageView.ScaleType _pendingScaleType;


        /// <summary>
        /// Reading returns the attacher's computed matrix rather than the base view's; writing
        /// still goes to the base view.
        /// </summary>
        public override Matrix ImageMatrix
        {
            get => _attacher.GetImageMatrix();
            set => base.ImageMatrix = value;
        }

        public bool IsZoomed
        {
            get => _attacher.IsZoomed;
        }

        public ZoomableImageView(Context context) : this(context, null)
        {
        }

        public ZoomableImageView(Context context, IAttributeSet? attr) : this(context, attr, 0)
        {
        }

        public ZoomableImageView(Context context, IAttributeSet? attr, int defStyle) : base(context, attr, defStyle)
        {
            Init();
        }

        void Init()
        {
            _attacher = new ZoomableViewAttacher(this);
            // Calls the base method directly so the request bypasses the override below and the
            // view itself draws with the Matrix scale type.
            base.SetScaleType(ImageView.ScaleType.Matrix);
            // Replays a request buffered during the base constructor and then clears the buffer.
            if (_pendingScaleType != null)
            {
                SetScaleType(_pendingScaleType);
                _pendingScaleType = null;
            }
        }

        /// <summary>
        /// Reports the attacher's logical scale type, not the Matrix type the view actually uses.
        /// </summary>
        public override ScaleType GetScaleType()
        {
            return _attacher.GetScaleType();
        }

        /// <summary>
        /// The listener is passed to the attacher and is never registered on the base view.
        /// </summary>
        public override void SetOnClickListener(View.IOnClickListener listener)
        {
            _attacher.SetOnClickListener(listener);
        }

        public override void SetScaleType(ScaleType scaleType)
        {
            // Before Init, the value is only buffered; see _pendingScaleType.
            if (_attacher == null)
            {
                _pendingScaleType = scaleType;
                return;
            }
            _attacher.SetScaleType(scaleType);
        }

        public override void SetImageDrawable(Android.Graphics.Drawables.Drawable? drawable)
        {
            base.SetImageDrawable(drawable);
            // The base constructor can set an image before Init has created the attacher, so
            // Update is skipped in that case; the same guard appears in the two setters below.
            if (_attacher != null)
            {
                _attacher.Update();
            }
        }

        public override void SetImageResource(int resId)
        {
            base.SetImageResource(resId);
            if (_attacher != null)
            {
                _attacher.Update();
            }
        }

        public override void SetImageURI(Uri? uri)
        {
            base.SetImageURI(uri);
            if (_attacher != null)
            {
                _attacher.Update();
            }
        }

        protected override bool SetFrame(int l, int t, int r, int b)
        {
            bool changed = base.SetFrame(l, t, r, b);
            // Update runs only when the bounds really changed; this path has no null check on the
            // attacher.
            if (changed)
            {
                _attacher.Update();
            }
            return changed;
        }

        public void SetRotationTo(float rotationDegree)
        {
            _attacher.SetRotationTo(rotationDegree);
        }

        public void SetRotationBy(float rotationDegree)
        {
            _attacher.SetRotationBy(rotationDegree);
        }

        public bool IsZoomable()
        {
            return _attacher.IsZoomable();
        }

        public void SetZoomable(bool zoomable)
        {
            _attacher.SetZoomable(zoomable);
        }

        public RectF GetDisplayRect()
        {
            return _attacher.GetDisplayRect();
        }

        public void GetDisplayMatrix(Matrix matrix)
        {
            _attacher.GetDisplayMatrix(matrix);
        }

        public bool SetDisplayMatrix(Matrix finalRectangle)
        {
            return _attacher.SetDisplayMatrix(finalRectangle);
        }

        public void GetSuppMatrix(Matrix matrix)
        {
            _attacher.GetSuppMatrix(matrix);
        }

        public bool SetSuppMatrix(Matrix matrix)
        {
            return _attacher.SetDisplayMatrix(matrix);
        }

        public float GetMinimumScale()
        {
            return _attacher.GetMinimumScale();
        }

        public float GetMediumScale()
        {
            return _attacher.GetMediumScale();
        }

        public float GetMaximumScale()
        {
            return _attacher.GetMaximumScale();
        }

        public float GetScale()
        {
            return _attacher.GetScale();
        }

        public void SetAllowParentInterceptOnEdge(bool allow)
        {
            _attacher.SetAllowParentInterceptOnEdge(allow);
        }

        public void SetMinimumScale(float minimumScale)
        {
            _attacher.SetMinimumScale(minimumScale);
        }

        public void SetMediumScale(float mediumScale)
        {
            _attacher.SetMediumScale(mediumScale);
        }

        public void SetMaximumScale(float maximumScale)
        {
            _attacher.SetMaximumScale(maximumScale);
        }

        /// <summary>
        /// Sets all three levels in a single call, so the attacher receives them together rather
        /// than one at a time.
        /// </summary>
        public void SetScaleLevels(float minimumScale, float mediumScale, float maximumScale)
        {
            _attacher.SetScaleLevels(minimumScale, mediumScale, maximumScale);
        }

        public void SetOnMatrixChangeListener(IOnMatrixChangedListener listener)
        {
            _attacher.SetOnMatrixChangeListener(listener);
        }

        public void SetOnPhotoTapListener(IOnPhotoTapListener listener)
        {
            _attacher.SetOnPhotoTapListener(listener);
        }

        public void SetOnOutsidePhotoTapListener(IOnOutsidePhotoTapListener listener)
        {
            _attacher.SetOnOutsidePhotoTapListener(listener);
        }

        public void SetOnViewTapListener(IOnViewTapListener listener)
        {
            _attacher.SetOnViewTapListener(listener);
        }

        public void SetOnViewDragListener(IOnViewDragListener listener)
        {
            _attacher.SetOnViewDragListener(listener);
        }

        public void SetOnFlingListener(IOnFlingListener onFlingListener)
        {
            _attacher.SetOnFlingListener(onFlingListener);
        }

        public void SetScale(float scale)
        {
            _attacher.SetScale(scale);
        }

        public void SetScale(float scale, bool animate)
        {
            _attacher.SetScale(scale, animate);
        }

        public void SetScale(float scale, float focalX, float focalY, bool animate)
        {
            _attacher.SetScale(scale, focalX, focalY, animate);
        }

        public void SetZoomTransitionDuration(int milliseconds)
        {
            // The duration is given in milliseconds and is stored directly on the attacher.
            _attacher.ZoomTransitionDuration = milliseconds;
        }

        /// <summary>
        /// A null listener is forwarded to the attacher unchanged.
        /// </summary>
        public void SetOnDoubleTapListener(GestureDetector.IOnDoubleTapListener? onDoubleTapListener)
        {
            _attacher.SetOnDoubleTapListener(onDoubleTapListener);
        }

        public void SetOnScaleChangeListener(IOnScaleChangedListener onScaleChangedListener)
        {
            _attacher.SetOnScaleChangeListener(onScaleChangedListener);
        }
    }
}
