/*
 * Drives a floating upload indicator that already sits inside a parent layout. It finds the
 * container and its thumbnail, progress bar and percentage label by id, shows the uploading media
 * through a MediaLoader and writes the percentage text. The container listens to its own touches
 * so the user can drag it, and on release it is pushed back inside the parent's bounds. Show and
 * Hide toggle visibility, and KeepScreenOn is passed straight to the parent container.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using RenvaRex.Droid.Utilities.Images;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.MediaUploader;
using MvvmCross.Base;
using MvvmCross.Core;

namespace RenvaRex.Droid.Utilities
{
    public class UploadProgressIndicatorView : Java.Lang.Object,
                                               View.IOnTouchListener,
                                               IUploadProgressIndicatorView
    {
        private Media _photo;
        private float? _progress;
        private readonly ViewGroup _parentContainer;
        private RelativeLayout _uploadProgressFloatingIndicatorContainer;
        private ImageView _thumbnail;
        private ProgressBar _progressBar;
        private TextView _lblPercentage;
        private MediaLoader _imageLoader;

        /// <summary>
        /// The view's position and the finger's raw screen coordinates, captured on Down and used
        /// as the reference point for every following Move.
        /// </summary>
        private float _initialX;
        private float _initialY;
        private float _initialTouchX;
        private float _initialTouchY;

        public float? Progress
        {
            get
            {
                return _progress;
            }

            set
            {
                _progress = value;
                if (_lblPercentage != null)
                {
                    // The percentage is floored, not rounded, so 42.9 shows "42%". A null value
                    // clears the label.
                    _lblPercentage.Text = _progress.HasValue
                                              ? $"{((int)Math.Floor((double)_progress))}%"
                                              : @"";
                }
            }
        }

        public Media Photo
        {
            get
            {
                return _photo;
            }

            set
            {
                _photo = value;
                _imageLoader.Image = value;
            }
        }

        public bool KeepScreenOn
        {
            get { return _parentContainer.KeepScreenOn; }
            set { _parentContainer.KeepScreenOn = value; }
        }

        public UploadProgressIndicatorView(ViewGroup parentContainer)
        {
            _parentContainer = parentContainer;
            // Makes sure MvvmCross setup has completed before the container lookup and the
            // MediaLoader creation below.
            MvxSingleton<MvxSetupSingleton>.Instance.EnsureInitialized();

            // The parent must contain the indicator layout, because every later lookup and the
            // touch listener go through this container.
            _uploadProgressFloatingIndicatorContainer = parentContainer.FindViewById<RelativeLayout>(Resource.Id.upload_progress_floating_indicator);
            _uploadProgressFloatingIndicatorContainer.SetOnTouchListener(this);

            _thumbnail = _uploadProgressFloatingIndicatorContainer.FindViewById<ImageView>(Resource.Id.thumbnail);
            _progressBar = _uploadProgressFloatingIndicatorContainer.FindViewById<ProgressBar>(Resource.Id.progressBar);
            _lblPercentage = _uploadProgressFloatingIndicatorContainer.FindViewById<TextView>(Resource.Id.lblPercentage);

            _imageLoader = new MediaLoader.Builder()
                .SetImageView(_thumbnail)
                .Create();

            // On API 21 and above, the indeterminate spinner is tinted white through its tint
            // list. Older versions instead get a white SrcIn color filter on a mutated drawable,
            // so other progress bars sharing the same drawable state keep their color.
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                _progressBar.IndeterminateTintList = ColorStateList.ValueOf(Color.White);
            }
            else
            {
                Android.Graphics.Drawables.Drawable drawable = _progressBar.IndeterminateDrawable.Mutate();
                drawable.SetColorFilter(Color.White, PorterDuff.Mode.SrcIn);
                _progressBar.ProgressDrawable = drawable;
            }
        }

        public void Show()
        {
            // Clearing progress empties the label until the first real value arrives.
            Progress = null;

            _uploadProgressFloatingIndicatorContainer.Visibility = ViewStates.Visible;
        }

        public void Hide()
        {
            _uploadProgressFloatingIndicatorContainer.Visibility = ViewStates.Gone;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // While the indicator is hidden, the touch is not consumed and can reach views
            // underneath.
            if (_uploadProgressFloatingIndicatorContainer.Visibility == ViewStates.Gone)
            {
                return false;
            }

            switch (e.Action)
            {
                // On release the view is clamped into the parent. With a 1080-wide parent and a
                // 200-wide view, x = 950 is set back to 880 and a negative x becomes 0. The y axis
                // is handled the same way using heights.
                case MotionEventActions.Up:
                    if (v.GetX() < 0)
                    {
                        v.SetX(0);
                    }
                    else if (v.GetX() > _parentContainer.Width - v.Width)
                    {
                        v.SetX(_parentContainer.Width - v.Width);
                    }

                    if (v.GetY() < 0)
                    {
                        v.SetY(0);
                    }
                    else if (v.GetY() > _parentContainer.Height - v.Height)
                    {
                        v.SetY(_parentContainer.Height - v.Height);
                    }

                    return true;

                case MotionEventActions.Down:
                    _initialX = v.GetX();
                    _initialY = v.GetY();
                    _initialTouchX = e.RawX;
                    _initialTouchY = e.RawY;
                    return true;

                case MotionEventActions.Move:
                    // Raw screen coordinates are used because they do not shift as the view itself
                    // moves. The delta is truncated to whole pixels: a view that started at x =
                    // 100 ends at 150 when the raw touch moves from 300 to 350.6.
                    v.SetX(_initialX + (int)(e.RawX - _initialTouchX));
                    v.SetY(_initialY + (int)(e.RawY - _initialTouchY));
                    return true;
            }

            // Other actions, such as Cancel, are left unconsumed and do not change the position.
            return false;
        }
    }
}
