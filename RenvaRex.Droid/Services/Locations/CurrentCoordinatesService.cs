/*
 * Feeds device coordinates from the fused location provider into a shared base watcher. On its
 * first call, Connect applies the desired accuracy through the base class. UpdateAccuracy builds a
 * location request and subscribes the nested callback. Each batch of fixes sends its first
 * location back through CoordinatesChanged, and Disconnect removes that callback. The service also
 * converts platform locations to the shared response type and measures the distance between two
 * coordinates.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Gms.Common;
using Android.Gms.Location;
using RenvaRex.Core.Models;
using RenvaRex.Core.Services.Locations;
using MvvmCross.Platforms.Android;
using System;
using System.Linq;
using RenvaRex.Core.Utilities.Extensions;
using LocationRequest = Android.Gms.Location.LocationRequest;

namespace RenvaRex.Droid.Services.Locations
{
    public class CurrentCoordinatesService :
        BaseCurrentCoordinatesService<global::Android.Locations.Location>,
        ICurrentCoordinatesService
    {
        LocationRequest.Builder _locationRequestBuilder;
        AndroidLocationsCallback _locationsCallback;
        /// <summary>
        /// Set by the first Connect and cleared by Disconnect, so repeated Connect calls do not
        /// start updates again.
        /// </summary>
        bool _isConnected = false;

        public CurrentCoordinatesService()
        {
            _locationsCallback = new AndroidLocationsCallback(this);
        }

        protected override void UpdateAccuracy(GPSRequestSettings request)
        {
            // HighAccuracy maps to the high-accuracy priority. Every other setting takes the
            // balanced priority, which GetBalancedPriority may raise.
            var accuracy = (request.Accuracy == LocationAccuracy.HighAccuracy) ? LocationRequest.PriorityHighAccuracy : GetBalancedPriority();
            // An interval of 0 asks for updates as fast as the provider gives them. The minimum
            // interval below limits delivery to one per second, and the distance filter drops
            // fixes closer than that many meters.
            _locationRequestBuilder = new LocationRequest.Builder(accuracy, 0);
            _locationRequestBuilder.SetMinUpdateDistanceMeters((float)request.DistanceFilter);
            _locationRequestBuilder.SetMinUpdateIntervalMillis(1 * 1000);

            LocationServices
                .GetFusedLocationProviderClient(global::Android.App.Application.Context)
                .RequestLocationUpdatesAsync(_locationRequestBuilder.Build(), _locationsCallback, null);
        }

        /// <summary>
        /// Starts from balanced power and upgrades to high accuracy in two cases: on Android P and
        /// later when either the network or passive provider is off, and on KitKat through Oreo
        /// when the location mode is sensors only. For example, Android 10 with the network
        /// provider off returns high accuracy.
        /// </summary>
        private int GetBalancedPriority()
        {
            int balanced = LocationRequest.PriorityBalancedPowerAccuracy;

            if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
            {
                var lm = (LocationManager)global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.LocationService);
                var networkProvider = lm.IsProviderEnabled(LocationManager.NetworkProvider);
                var passiveProvider = lm.IsProviderEnabled(LocationManager.PassiveProvider);
                if (!networkProvider || !passiveProvider)
                    balanced = LocationRequest.PriorityHighAccuracy;
            }
            else if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat && Settings.Secure.GetInt(global::Android.App.Application.Context.ContentResolver, Settings.Secure.LocationMode) == (int)SecurityLocationMode.SensorsOnly)
                balanced = LocationRequest.PriorityHighAccuracy;

            return balanced;
        }

        protected override NativeLocationResponse ConvertLocationToResponse(Location location)
        {
            if (location == null)
                return null;

            // The fix time is in epoch milliseconds. When the conversion gives no value, the
            // current UTC time is used.
            DateTime timestamp = location.Time.ToDateTimeUsingMilliseconds() ?? DateTime.UtcNow;

            // Only latitude, longitude and horizontal accuracy are carried over; the four other
            // numeric fields are zero.
            return new NativeLocationResponse(location.Latitude, location.Longitude, location.Accuracy, 0, 0, 0, 0, timestamp);
        }

        protected override bool Connect()
        {
            // Returns false on the call that starts updates and true when updates are already
            // running.
            if (!_isConnected)
            {
                UpdateDesiredAccuracy();
                _isConnected = true;

                return false;
            }

            return true;
        }

        protected override void Disconnect()
        {
            if (_locationsCallback == null)
                return;

            LocationServices
                .GetFusedLocationProviderClient(global::Android.App.Application.Context)
                .RemoveLocationUpdates(_locationsCallback);

            _isConnected = false;
        }

        protected override void PostToNextLoop(Action action)
        {
            // Posting with zero delay to the main looper runs the action on a later pass of the
            // main thread instead of inline.
            new Handler(global::Android.App.Application.Context.MainLooper).PostDelayed(action, 0);
        }

        public class AndroidLocationsCallback :
            LocationCallback
        {
            private CurrentCoordinatesService _nativeLocationService;

            public AndroidLocationsCallback(CurrentCoordinatesService nativeLocationService)
            {
                _nativeLocationService = nativeLocationService;
            }

            public override void OnLocationResult(LocationResult result)
            {
                // Only the first location of a batch is forwarded, and empty batches are ignored.
                if (result.Locations.Any())
                {
                    var androidLocation = result.Locations.First();
                    _nativeLocationService.CoordinatesChanged(androidLocation);
                }
            }
        }

        public double CalculateDistance(Coordinate from, Coordinate to)
        {
            // DistanceTo between two platform locations gives meters. The provider names passed in
            // are only labels.
            var nativeFrom = new Android.Locations.Location("from");
            nativeFrom.Latitude = from.Latitude;
            nativeFrom.Longitude = from.Longitude;

            var nativeTo = new Android.Locations.Location("to")
            {
                Latitude = to.Latitude,
                Longitude = to.Longitude
            };

            return Convert.ToDouble(nativeFrom.DistanceTo(nativeTo));
        }

        void ICurrentCoordinatesService.WatchLocation(CurrentCoordinatesRequest request)
        {
            base.WatchLocation(request);
        }
    }
}
