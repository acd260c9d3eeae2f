/*
 * Wraps an Android SurfaceView or TextureView as the video output of an ExoPlayer, keeping it
 * hidden until playback can show. ConnectToPlayer stores the player, and SetAsCurrentSurface then
 * attaches the view through the player method that matches its type. VideoIsReady makes the view
 * visible, but it stays transparent until FirstFrameWasRendered sets full opacity; VideoWasRemoved
 * hides it again. Dispose and RemovedFromWindow both raise OnRemovedFromWindow, and OnResume
 * raises OnAddedToWindow.
 */
using System;

using Android.Views;

using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Droid.Utilities.Images;

namespace RenvaRex.Droid.Controls.Medias
{
    public class NativeSurface : INativeSurface<VideoPlayerItem, NativePlayer>, IDisposable
    {
        /// <summary>
        /// Holds either view type; SetAsCurrentSurface finds out which one by casting.
        /// </summary>
        private View _surfaceView;
        private Com.Google.Android.Exoplayer2.SimpleExoPlayer _exoPlayer;

        public event EventHandler<EventArgs> OnRemovedFromWindow;
        public event EventHandler<EventArgs> OnAddedToWindow;

        public NativeSurface(SurfaceView surfaceView)
        {
            _surfaceView = surfaceView;

            // Both alpha and visibility are reset here, since they are changed by different calls
            // later.
            _surfaceView.Alpha = 0;
            _surfaceView.Visibility = ViewStates.Gone;
        }

        public NativeSurface(TextureView textureView)
        {
            _surfaceView = textureView;

            _surfaceView.Alpha = 0;
            _surfaceView.Visibility = ViewStates.Gone;
        }

        public void ConnectToPlayer(NativePlayer player)
        {
            _exoPlayer = player.AvPlayer;
        }

        public void VideoWasRemoved()
        {
            _surfaceView.Alpha = 0;
            _surfaceView.Visibility = ViewStates.Gone;
        }

        public void VideoIsReady()
        {
            // Alpha is left unchanged here, so a view hidden by the constructor or VideoWasRemoved
            // takes space but shows nothing until FirstFrameWasRendered.
            _surfaceView.Visibility = ViewStates.Visible;
        }

        public void FirstFrameWasRendered()
        {
            _surfaceView.Alpha = 1;
        }

        public void Dispose()
        {
            OnRemovedFromWindow?.Invoke(this, new System.EventArgs());
        }

        public void OnResume()
        {
            OnAddedToWindow?.Invoke(this, new System.EventArgs());
        }

        public void RemovedFromWindow()
        {
            OnRemovedFromWindow?.Invoke(this, new System.EventArgs());
        }

        /// <summary>
        /// Does nothing if ConnectToPlayer has not run yet, because _exoPlayer is still null.
        /// </summary>
        public void SetAsCurrentSurface()
        {
            var view = _surfaceView as SurfaceView;
            if (view != null)
            {
                _exoPlayer?.SetVideoSurfaceView(view);
            }
            else
            {
                var textureView = _surfaceView as TextureView;
                if (textureView != null)
                {
                    _exoPlayer?.SetVideoTextureView(textureView);
                }
            }
        }
    }
}
