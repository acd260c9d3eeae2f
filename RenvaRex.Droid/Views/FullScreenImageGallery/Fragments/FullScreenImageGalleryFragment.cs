/*
 * Shows one media item of a full-screen gallery pager in a zoomable image view, and reports the
 * page's gestures and visibility through events. The constructor that takes media, index and
 * aspect defines the page. OnCreateView inflates the layout, applies the aspect and the zoom flag,
 * registers the fragment as the tap, scale and fling listener, and hands the media to a
 * MediaLoader. Visibility is reported by two paths, both through ReportVisible: the
 * UserVisibleHint setter once the view exists, and OnResume while the hint is true. A page can
 * therefore report more than once.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Droid.Controls.Zoomable;
using RenvaRex.Droid.Utilities.Images;

namespace RenvaRex.Droid.Views.FullScreenImageGallery.Fragments
{
    /// <summary>
    /// One page of a full-screen media gallery: the media in a zoomable image. A tap raises
    /// MediaClick, becoming the visible page raises BecameVisible and UpdateControls, and zoom
    /// and fling gestures report whether the image was zoomed.
    /// </summary>
    public class FullScreenImageGalleryFragment : Fragment, IOnPhotoTapListener, IOnScaleChangedListener, IOnFlingListener
    {
        /// <summary>
        /// How the image fills the page: whole and letterboxed, or cropped to fill it.
        /// </summary>
        public enum Aspect
        {
            Fit,
            Fill
        }

        private readonly Media _media;
        private readonly int _index;
        private readonly Aspect _aspect;
        private ZoomableImageView _imageView;
        private MediaLoader _imageLoader;
        /// <summary>
        /// Stored so that a value set before OnCreateView is applied when the image view is
        /// created.
        /// </summary>
        private bool _zoomAndZOrderEnabled = true;

        public event Action<int> MediaClick;

        public event Action<int> BecameVisible;

        public event Action UpdateControls;

        public event Action<bool> ZoomChanged;

        public event Action<bool> FlingPerformed;

        public bool ZoomAndZOrderEnabled
        {
            get => _zoomAndZOrderEnabled;
            set
            {
                _zoomAndZOrderEnabled = value;
                // The image view is null before OnCreateView; OnCreateView then applies the stored
                // value itself.
                _imageView?.SetZoomable(value);
            }
        }

        public override bool UserVisibleHint
        {
            get => base.UserVisibleHint;
            set
            {
                base.UserVisibleHint = value;
                // Before OnCreateView there is no image yet, so the report waits for OnResume.
                if (value && _imageView != null)
                {
                    ReportVisible();
                }
            }
        }

        /// <summary>
        /// This constructor leaves _media null and _index 0.
        /// </summary>
        public FullScreenImageGalleryFragment()
        {
        }

        public FullScreenImageGalleryFragment(Media media, int index, Aspect aspect)
        {
            _media = media;
            _index = index;
            _aspect = aspect;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_full_screen_image_gallery, container, false);

            _imageView = view.FindViewById<ZoomableImageView>(Resource.Id.fullScreenImageGallery_image);
            // Fill maps to CenterCrop, which scales the image to cover the page and crops the
            // rest. Fit maps to FitCenter, which shows the whole image.
            _imageView.SetScaleType(_aspect == Aspect.Fill ? ImageView.ScaleType.CenterCrop : ImageView.ScaleType.FitCenter);
            _imageView.SetZoomable(_zoomAndZOrderEnabled);
            _imageView.SetOnPhotoTapListener(this);
            _imageView.SetOnScaleChangeListener(this);
            _imageView.SetOnFlingListener(this);

            _imageLoader = new MediaLoader.Builder()
                .SetImageView(_imageView)
                .Create();
            // The loader is built around _imageView and then given the media to show.
            _imageLoader.Image = _media;

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            if (UserVisibleHint)
            {
                ReportVisible();
            }
        }

        public void OnPhotoTap(ImageView view, float x, float y)
        {
            // _index is the page position given at construction, so listeners know which page was
            // tapped.
            MediaClick?.Invoke(_index);
        }

        public void OnScaleChange(bool isZoomed, float scaleFactor, float focusX, float focusY)
        {
            ZoomChanged?.Invoke(isZoomed);
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            // Reports whether the image was zoomed at the moment of the fling, and false when the
            // view is missing.
            FlingPerformed?.Invoke(_imageView?.IsZoomed ?? false);
            return false;
        }

        private void ReportVisible()
        {
            BecameVisible?.Invoke(_index);
            // UpdateControls follows BecameVisible, so the controls refresh after the listeners
            // have learned the new index.
            UpdateControls?.Invoke();
        }
    }
}
