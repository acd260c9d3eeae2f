/*
 * An image view that shows the video indicator drawable. It starts hidden until
 * SetVisibility(true), from IVideoDisplayer, is called.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.Widget;
using RenvaRex.Droid.Utilities.Images;

namespace RenvaRex.Droid.Controls.Medias
{
    /// <summary>
    /// The play mark laid over a thumbnail; its media loader shows it for videos only.
    /// </summary>
    public class VideoIndicatorView : AppCompatImageView, IVideoDisplayer
    {
        public VideoIndicatorView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public VideoIndicatorView(Context context) : this(context, null)
        {
        }

        public VideoIndicatorView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // The drawable is set in code, so no layout attribute is needed for it.
            SetImageResource(Resource.Drawable.ic_video_indicator);
            // Gone rather than invisible, so the hidden mark takes no space.
            Visibility = ViewStates.Gone;
        }

        public void SetVisibility(bool display)
        {
            Visibility = display ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
