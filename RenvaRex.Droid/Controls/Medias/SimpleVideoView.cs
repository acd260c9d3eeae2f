/*
 * A FrameLayout holding a full-size TextureView as the surface a video is drawn on. It starts
 * hidden, and SetVisibility(bool), from IVideoDisplayer, shows or hides the whole frame.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using RenvaRex.Droid.Utilities.Images;

namespace RenvaRex.Droid.Controls.Medias
{
    /// <summary>
    /// A frame holding the texture a video is drawn on; its media loader shows it for videos only.
    /// </summary>
    public class SimpleVideoView : FrameLayout, IVideoDisplayer
    {
        public TextureView TextureView { get; private set; }

        public SimpleVideoView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SimpleVideoView(Context context) : this(context, null)
        {
        }

        public SimpleVideoView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TextureView = new TextureView(context);
            // Fills the frame in both directions, so the video surface takes the size given to
            // this view.
            AddView(TextureView, new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            // Hidden until a caller shows it with SetVisibility(true).
            Visibility = ViewStates.Gone;
        }

        public void SetVisibility(bool display)
        {
            Visibility = display ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
