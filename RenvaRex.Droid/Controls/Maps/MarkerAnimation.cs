/*
 * Moves a Marker to a final LatLng over a set duration by posting frames to an Android Handler
 * every 16 ms. Time is eased with an accelerate-decelerate curve.
 */
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views.Animations;

namespace RenvaRex.Droid.Controls.Maps
{
    public class MarkerAnimation
    {
        private Marker _marker;
        private LatLngInterpolator _latLngInterpolator;
        private LatLng _finalPosition;
        private float _duration;
        /// <summary>
        /// Uptime of the first Animate call, kept so that every frame measures progress from the
        /// start.
        /// </summary>
        private long? _start;
        private AccelerateDecelerateInterpolator _interpolator = new AccelerateDecelerateInterpolator();

        public MarkerAnimation(Marker marker, LatLng finalPosition, LatLngInterpolator latLngInterpolator,
            long duration)
        {
            _marker = marker;
            _latLngInterpolator = latLngInterpolator;
            _finalPosition = finalPosition;
            _duration = duration;
        }

        public void Animate(int delay = 0)
        {
            // Each frame re-reads the marker's current position as its start, so it blends from
            // the last frame's position toward the target.
            var startPosition = _marker.Position;
            var handler = new Handler();
            
            if (_start == null)
            {
                _start = SystemClock.UptimeMillis();
            }

            handler.PostDelayed(() =>
            {
                float elapsedTime = SystemClock.UptimeMillis() - _start.Value;
                // t is elapsed time over duration; for example, 500 of 1000 ms gives 0.5. Frames
                // continue while t is below 1.
                var t = elapsedTime / _duration;
                var interpolation = _interpolator.GetInterpolation(t);
                _marker.Position = _latLngInterpolator.Interpolate(interpolation, startPosition, _finalPosition);
                if (t < 1)
                {
                    Animate(16);
                }
            }, delay);
        }
    }
}
