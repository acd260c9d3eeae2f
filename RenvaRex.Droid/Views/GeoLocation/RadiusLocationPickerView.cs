/*
 * Android activity for picking a map center and a radius. The seek bar is bound both ways to the
 * view model's distance through a stepped converter. A MapRegionOverlay drawn over the map is
 * redrawn from the seek bar value while the user drags the bar and while the camera moves. When a
 * user pan comes to rest, the map center is written back to the view model's coordinates.
 * OnMapReady relies on fields that OnViewModelSet assigns, so the layout must be set before the
 * map callback arrives.
 */
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Widget;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities.Converters;
using RenvaRex.Core.ViewModels.GeoLocation;
using RenvaRex.Droid.Utilities.ValueConverters;
using RenvaRex.Droid.Views.FishingRegion.Utilities;
using MvvmCross.Binding.BindingContext;

namespace RenvaRex.Droid.Views.GeoLocation
{
    [Activity(Label = "Region Location", Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RadiusLocationPickerView : BaseLocationPickerView<RadiusLocationPickerViewModel>, IOnMapReadyCallback
    {
        private TextView _regionRadioTextView;
        private LinearLayout _mapRegionView;
        private MapRegionOverlay _mapRegion;
        private SeekBar _regionRadioSeekBar;
        /// <summary>
        /// Starting zoom for the first camera placement; it is updated each time the camera goes
        /// idle.
        /// </summary>
        private float _zoom = 3;

        /// <summary>
        /// Turns seek bar steps into a distance: progress 5 with a step of 100 gives 500, and
        /// progress 0 falls back to MinDistance.
        /// </summary>
        private int GetProgress() => (int)(_regionRadioSeekBar.Progress > 0 ? _regionRadioSeekBar.Progress * ViewModel.RadiusBarStepByInMeters : ViewModel.MinDistance);

        protected override void OnViewModelSet()
        {
            SetContentView(Resource.Layout.View_RegionRadiusLocation);

            CreateToolbar(imgBackResId: "Toolbar_Img_Back");

            FindViewById<TextView>(Resource.Id.toolbar_Txt_Heading).Text = ViewModel.ViewName;
            _regionRadioTextView = FindViewById<TextView>(Resource.Id.view_regionRadioLocation_txt_radius);
            _mapRegionView = FindViewById<LinearLayout>(Resource.Id.view_regionRadioLocation_mapRegionView);
            _regionRadioSeekBar = FindViewById<SeekBar>(Resource.Id.view_regionRadioLocation_sb_radius);

            // ProgressChanged also fires when the binding sets Progress, so this captured flag
            // limits overlay updates to changes made while the user is touching the bar.
            bool userMovedSeekBar = false;
            _regionRadioSeekBar.StartTrackingTouch  += (sender, e) => userMovedSeekBar = true;
            _regionRadioSeekBar.StopTrackingTouch  += (sender, e) => userMovedSeekBar = false;
            _regionRadioSeekBar.ProgressChanged += (sender, e) =>
            {
                if (userMovedSeekBar)
                {
                    // The overlay stays null until the map is ready, so drags made before then are
                    // ignored.
                    _mapRegion?.SetProgress(GetProgress(), true);
                }
            };

            _mapView = FindViewById<MapView>(Resource.Id.view_regionRadioLocation_mapView);
            if (_mapView != null)
            {
                // The MapView needs its lifecycle calls forwarded; it is created here with no
                // saved state and resumed at once so the map can load.
                _mapView.OnCreate(null);
                _mapView.OnResume();
                _mapView.GetMapAsync(this);
            }

            var locationTypeImage = FindViewById<ImageView>(Resource.Id.view_regionRadioLocation_img_map_type);

            // One converter serves both Max and Progress, so both bound values use the same step
            // units.
            var distanceConverter = new SteppedDistanceValueConverter(ViewModel.RadiusBarStepByInMeters, ViewModel.MinDistance);

            var bindingSet = this.CreateBindingSet<RadiusLocationPickerView, RadiusLocationPickerViewModel>();

            bindingSet.Bind(_regionRadioSeekBar)
                .For(c => c.Max)
                .To(vm => vm.MaxDistance)
                .WithConversion(distanceConverter, null);

            bindingSet.Bind(_regionRadioSeekBar)
                .For(c => c.Progress)
                .To(vm => vm.Distance)
                .WithConversion(distanceConverter, null);

            bindingSet.Bind(this)
                .For(c => c.MoveMapInteraction)
                .To(vm => vm.MoveMapInteraction)
                .OneWay();

            bindingSet.Bind(this)
                .For(c => c.ChangeMapTypeInteraction)
                .To(vm => vm.MapTypeViewModelComponent.ChangeMapTypeInteraction)
                .OneWay();

            bindingSet.Bind(locationTypeImage)
                .For("DrawableId")
                .To(vm => vm.MapTypeViewModelComponent.NextMapType)
                .WithConversion(new StateConverter<MapType, int>(GetTypeImage), null)
                .OneWay();

            bindingSet.Apply();
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            _googleMap = googleMap;
            if (_googleMap != null)
            {
                // The overlay is created only here, after the map exists, because it draws against
                // this GoogleMap.
                _mapRegion = new MapRegionOverlay(_mapRegionView, _googleMap);

                _googleMap.UiSettings.ZoomControlsEnabled = false;
                _googleMap.UiSettings.CompassEnabled = false;
                _googleMap.MapType = GetNativeMapType(ViewModel.MapTypeViewModelComponent.MapType);

                if (ViewModel?.Coordinates != null)
                {
                    var center = new LatLng(ViewModel.Coordinates.Latitude, ViewModel.Coordinates.Longitude);
                    var camera = new CameraPosition.Builder().Target(center).Zoom(_zoom).Build();
                    _googleMap.MoveCamera(CameraUpdateFactory.NewCameraPosition(camera));
                }

                bool isUserMovement = false;
                // Redraws the overlay without animation on every camera frame so the radius keeps
                // matching the current zoom.
                _googleMap.CameraMove += (sender, e) => _mapRegion.SetProgress(GetProgress(), false);
                _googleMap.CameraMoveStarted += (sender, e) => 
                {
                    // Reason 1 is the Maps API gesture reason, so only moves the user starts count
                    // as user movement.
                    isUserMovement = e.Reason == 1;
                };
                _googleMap.CameraIdle += (sender, e) => 
                {
                    // Stores the zoom so later uses of _zoom match the user's current zoom.
                    _zoom = _googleMap.CameraPosition.Zoom;
                    if (isUserMovement)
                    {
                        // Only user pans update the coordinates, so camera moves started by code
                        // do not write a new center back to the view model.
                        ViewModel.Coordinates = new Coordinate
                        {
                            Latitude = _googleMap.CameraPosition.Target.Latitude,
                            Longitude = _googleMap.CameraPosition.Target.Longitude,
                        };
                    }
                    else
                    {
                        // After a move started by code, the overlay is redrawn with animation for
                        // the final camera position.
                        _mapRegion.SetProgress(GetProgress(), true);
                    }
                };
            }
        }
    }
}
