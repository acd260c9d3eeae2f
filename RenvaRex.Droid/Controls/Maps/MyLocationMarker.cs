/*
 * Keeps one marker on a GoogleMap at a Coordinate and turns it by a Heading relative to the camera
 * bearing. The first non-null coordinate, or assigning MapView while a coordinate is known,
 * creates the marker; later coordinates animate it over 1000 ms with a linear interpolator.
 * Heading changes and the interface's ChangeMarkerRotationIfNeed recompute the rotation, and
 * IsVisible tests the coordinate against the visible region.
 */
using System;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using RenvaRex.Core;
using RenvaRex.Core.Models;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Droid.Controls.Maps
{
    public class MyLocationMarker : IMyLocationMarker
    {
        /// <summary>
        /// Rotation differences at or below this are treated as equal, which skips redundant marker
        /// updates.
        /// </summary>
        private const double EPSILON = 0.00001;
        
        private GoogleMap _mapView;
        private Coordinate _coordinates;
        private Marker _myLocationMarker;
        private Heading _heading;

        public Coordinate Coordinates
        {
            get
            {
                return _coordinates;
            }
            // A null value is stored but leaves the marker in place. Each new value starts a fresh
            // animation; one still running is not stopped, so both keep moving the same marker.
            set
            {
                _coordinates = value;
                
                if (_coordinates != null)
                {
                    LatLng user = new LatLng(_coordinates.Latitude, _coordinates.Longitude);
                    // Without a map, creation returns early, so the marker appears only once
                    // MapView is assigned.
                    if (_myLocationMarker == null)
                    {
                        CreateMarkerForMyLocation(user);
                        return;
                    }

                    MarkerAnimation animation = new MarkerAnimation(_myLocationMarker, user, new LinearLatLngInterpolator(),
                        1000);
                    animation.Animate();
                }
            }
        }

        public Heading Heading
        {
            get
            {
                return _heading;
            }
            set
            {
                _heading = value;
                
                if (_myLocationMarker != null)
                {
                    ChangeMarkerRotationIfNeed();
                }
            }
        }

        public GoogleMap MapView
        {
            get
            {
                return _mapView;
            }
            // Replaces any existing marker with a new one at the known coordinate; a null map is
            // just stored, and an existing marker is left as it is.
            set
            {
                _mapView = value;
                
                if (_coordinates != null)
                {
                    LatLng user = new LatLng(_coordinates.Latitude, _coordinates.Longitude);
                    CreateMarkerForMyLocation(user);
                }
            }
        }

        /// <summary>
        /// MapView must be set whenever Coordinates is non-null, because the projection is read
        /// without a check.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                if (_coordinates == null)
                {
                    return false;
                }
                    
                var latLngBounds = _mapView.Projection.VisibleRegion.LatLngBounds;
                LatLng user = new LatLng(_coordinates.Latitude, _coordinates.Longitude);
                return latLngBounds.Contains(user);
            }
        }

        /// <summary>
        /// The marker's own rotation in degrees; 0 before the marker exists.
        /// </summary>
        public float Rotation
        {
            get => _myLocationMarker?.Rotation ?? 0;
            set
            {
                if (_myLocationMarker != null)
                {
                    _myLocationMarker.Rotation = value;
                }
            }
        }

        public MyLocationMarker() { }

        public MyLocationMarker(GoogleMap mapView)
        {
            MapView = mapView;
        }
        
        private void ChangeMarkerRotationIfNeed()
        {
            try
            {
                if (MapView == null)
                {
                    return;
                }

                if (MapView?.CameraPosition == null)
                {
                    RenvaRexLogger.Instance.Exception(new Exception(
                        "Can't execute ChangeMarkerRotationIfNeed since _mapView.CameraPosition is null"));
                    return;
                }

                if (_myLocationMarker == null)
                {
                    RenvaRexLogger.Instance.Exception(new Exception(
                        "Can't execute ChangeMarkerRotationIfNeed since _myLocationMarker is null"));
                    return;
                }
                
                // A null heading counts as 0. Subtracting the camera bearing keeps the icon
                // aligned with the heading while the map is rotated; for example, heading 90 with
                // bearing 30 gives 420, which is passed on without wrapping.
                double rotation = _heading?.Value ?? 0f;
                rotation += 360 - MapView.CameraPosition.Bearing;

                if (Math.Abs(rotation - _myLocationMarker.Rotation) > EPSILON)
                {
                    _myLocationMarker.Rotation = (float)rotation;
                }
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
        
        private void CreateMarkerForMyLocation(LatLng position)
        {
            if (MapView == null)
            {
                return;
            }
            
            if (_myLocationMarker != null)
            {
                _myLocationMarker.Remove();
            }

            var markerOptions = new MarkerOptions();
            markerOptions.SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.map_my_location_icon));
            markerOptions.SetPosition(position);
            ((MarkerOptions)markerOptions.Anchor(0.5f, 0.65f)).InvokeZIndex(1000);

            _myLocationMarker = MapView.AddMarker(markerOptions);
        }

        void IMyLocationMarker.ChangeMarkerRotationIfNeed()
        {
            ChangeMarkerRotationIfNeed();
        }
    }
}
