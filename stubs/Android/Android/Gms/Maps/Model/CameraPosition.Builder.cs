// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.CameraPosition.Builder.

namespace Android.Gms.Maps.Model;

public sealed partial class CameraPosition
{
    public sealed class Builder : Java.Lang.Object
    {
        LatLng _target;
        float _zoom;
        float _tilt;
        float _bearing;

        public Builder Target(LatLng target)
        {
            _target = target;
            return this;
        }

        public Builder Zoom(float zoom)
        {
            _zoom = zoom;
            return this;
        }

        /// <summary>
        /// Tilt and bearing always stay 0; this stub lacks their setters.
        /// </summary>
        public CameraPosition Build() => new CameraPosition(_target, _zoom, _tilt, _bearing);
    }
}
