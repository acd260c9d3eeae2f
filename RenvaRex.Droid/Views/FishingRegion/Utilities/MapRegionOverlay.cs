/*
 * Sizes a square overlay view so it covers a chosen radius in meters around the map's camera
 * target, and can then move the camera so the map fits that square. SetProgress stores the radius,
 * converts it to screen pixels at the current zoom through the map projection, and resizes the
 * view to twice that value. When asked, it queues a camera animation that turns the view's four
 * screen corners back into coordinates and frames them.
 */
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.ViewModels.FishingRegion;
using MvvmCross.Binding.BindingContext;
using System;

namespace RenvaRex.Droid.Views.FishingRegion.Utilities
{
    public class MapRegionOverlay
    {
        private View _mapRegionView;
        private GoogleMap _mapView;

        /// <summary>
        /// The view is resized at once; the camera move runs later, on the handler's message queue.
        /// </summary>
        public void SetProgress(int pogress, bool updateMapToRegion)
        {
            _progress = pogress;
            SetRegionMeasureFromSelectedDistance();

            if (updateMapToRegion)
            {
                // A zero delay still runs the action on a later turn of the message loop, not
                // inside this call.
                Handler handler = new Handler();
                Action action = () => { SetCameraFromSelectedDistance(_mapView.CameraPosition.Target.Latitude, _mapView.CameraPosition.Target.Longitude); };
                long delayInMilliseconds = 0;
                handler.PostDelayed(action, delayInMilliseconds);
            }
        }

        private const double EPSILON = 0.0000001;
        public const double EARTH_MEAN_RADIUS_METERS = 6371000;
        /// <summary>
        /// Radius in meters; SetRegionMeasureFromSelectedDistance passes it as radiusInMeters.
        /// </summary>
        int _progress;
        

        public MapRegionOverlay( View regionView, GoogleMap mapView)
        {
            _mapRegionView = regionView;
            _mapView = mapView;
        }

        /// <summary>
        /// The bounds come from the overlay's on-screen corners, not from the two arguments.
        /// </summary>
        private void SetCameraFromSelectedDistance(double targetLat, double targetLon)
        {
            LatLngBounds.Builder builder = new LatLngBounds.Builder();

            LatLng latLng1 = _mapView.Projection.FromScreenLocation(new Point((int)(_mapRegionView.GetX()), (int)_mapRegionView.GetY()));
            LatLng latLng2 = _mapView.Projection.FromScreenLocation(new Point((int)(_mapRegionView.GetX()) + _mapRegionView.Width, (int)_mapRegionView.GetY()));
            // The bottom edge is offset by Width as well, which matches the height because both
            // are set to the same value.
            LatLng latLng3 = _mapView.Projection.FromScreenLocation(new Point((int)(_mapRegionView.GetX()) + _mapRegionView.Width, (int)_mapRegionView.GetY() + _mapRegionView.Width));
            LatLng latLng4 = _mapView.Projection.FromScreenLocation(new Point((int)(_mapRegionView.GetX()), (int)_mapRegionView.GetY() + _mapRegionView.Width));

            builder.Include(latLng1);
            builder.Include(latLng2);
            builder.Include(latLng3);
            builder.Include(latLng4);          

            // The 60 is padding in pixels around the bounds.
            CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngBounds(builder.Build(), 60);
            _mapView.AnimateCamera(cameraUpdate);
        }

        private double ConvertMetersToPixels(LatLng coordinate, double radiusInMeters)
        {
            double deltaLat = radiusInMeters / EARTH_MEAN_RADIUS_METERS;
            // Longitude degrees shrink with cos(latitude): 1000 m gives about 0.009° of latitude,
            // and at 60° latitude about 0.018° of longitude.
            double deltaLon = radiusInMeters / (EARTH_MEAN_RADIUS_METERS * Math.Cos(Math.PI * coordinate.Latitude / 180));
            double offsetLat = coordinate.Latitude + deltaLat * 180 / Math.PI;
            double offsetLon = coordinate.Longitude + deltaLon * 180 / Math.PI;

            var center = _mapView.Projection.ToScreenLocation(new LatLng(coordinate.Latitude, coordinate.Longitude));
            var edge = _mapView.Projection.ToScreenLocation(new LatLng(offsetLat, offsetLon));
            float[] result = new float[2];
            Location.DistanceBetween(coordinate.Latitude, coordinate.Longitude, offsetLat, offsetLon, result);
            // Only the horizontal pixel distance is returned, so the result is the radius measured
            // along the east-west axis.
            return Math.Abs(center.X - edge.X);
        }

        private void SetRegionMeasureFromSelectedDistance()
        {
            var mapScale = ConvertMetersToPixels(_mapView.CameraPosition.Target, _progress);
            // The side is twice the radius, so the square spans the full diameter.
            _mapRegionView.LayoutParameters.Width = (int)mapScale * 2;
            _mapRegionView.LayoutParameters.Height = (int)mapScale * 2;
            _mapRegionView.Visibility = ViewStates.Visible;
            _mapRegionView.RequestLayout();
        }
    }
}
