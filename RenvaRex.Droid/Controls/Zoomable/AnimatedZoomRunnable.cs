/*
 * Animates a zoom from one scale to another around a fixed focal point, one step per animation
 * frame. Each run turns elapsed time into a fraction through the attacher's interpolator. It then
 * converts the scale wanted at that moment into a relative factor for the attacher's OnScale, and
 * reposts itself until the fraction reaches 1.
 */
using System;
using Android.Runtime;
using Java.Lang;
using Math = System.Math;

namespace RenvaRex.Droid.Controls.Zoomable
{
    public class AnimatedZoomRunnable : Java.Lang.Object, IRunnable
    {
        private float _focalX;
        private float _focalY;
        private long _startTime;
        private float _zoomStart;
        private float _zoomEnd;

        ZoomableViewAttacher _zoomableViewAttacher;

        public AnimatedZoomRunnable(ZoomableViewAttacher zoomableViewAttacher, float currentZoom, float targetZoom,
                float focalX, float focalY)
        {
            _zoomableViewAttacher = zoomableViewAttacher;
            _focalX = focalX;
            _focalY = focalY;
            // Start time is in wall-clock milliseconds, the same unit Interpolate compares against
            // ZoomTransitionDuration.
            _startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            _zoomStart = currentZoom;
            _zoomEnd = targetZoom;

        }

        public void Run()
        {
            float t = Interpolate();
            float scale = _zoomStart + t * (_zoomEnd - _zoomStart);
            // OnScale multiplies the current scale, so the absolute target is divided by the
            // current scale. For example, start 1, end 3 and t 0.5 give 2, and at a current scale
            // of 1.6 the factor passed on is 1.25.
            float deltaScale = scale / _zoomableViewAttacher.GetScale();

            _zoomableViewAttacher.OnScale(deltaScale, _focalX, _focalY);

            // We haven't hit our target scale yet, so post ourselves
            // again
            if (t < 1f)
            {
                Compat.PostOnAnimation(_zoomableViewAttacher.ImageView, this);
            }
        }

        private float Interpolate()
        {
            // The output of the interpolator at the end of the duration decides when reposting
            // stops.
            float t = 1f * ((DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) - _startTime)
                    / _zoomableViewAttacher.ZoomTransitionDuration;
            t = Math.Min(1f, t);
            t = _zoomableViewAttacher.Interpolator.GetInterpolation(t);
            return t;
        }
    }
}
