/*
 * Lets a screen with an embedded map choose an exact location in a full-screen picker and writes
 * the result back to the hosting view model. InitializeAsync must run first. It stores the view
 * model and title and seeds the view model's default location from a region-level lookup.
 * ChangeLocationAsync then reads and writes the location through that stored view model.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.ViewModels.GeoLocation;
using MvvmCross.Navigation;

namespace RenvaRex.Core.ViewModels.Components
{
    public class EmbeddedMapViewModelComponent : IEmbeddedMapViewModelComponent
    {
        private IEmbeddedMapViewModel _viewModel;
        private string _title;
        private readonly ILocationService _locationService;
        private readonly IDistanceConverter _distanceConverter;
        private readonly IMvxNavigationService _navigationService;
        private readonly IPreferences _preferences;

        /// <summary>
        /// Fixed zoom and map type handed to the picker on every location change.
        /// </summary>
        public static readonly float DefaultEmbbededMapZoomLevel = 17.0f;
        public static readonly MapType DefaulEmbbededMapType = MapType.Hybrid;

        public Point? DefaultLocation { get; set; }
    
        public EmbeddedMapViewModelComponent(ILocationService locationService,
                                             IMvxNavigationService navigationService,
                                             IPreferences preferences,
                                             IUnitConversionFactory unitConversionFactory)
        {
            _locationService = locationService;
            _navigationService = navigationService;
            _preferences = preferences;
            _distanceConverter = unitConversionFactory.CreateDistanceConverter();
        }

        public async Task InitializeAsync(IEmbeddedMapViewModel viewModel, string title)
        {
            _viewModel = viewModel;
            // Null when the lookup returns nothing or has no coordinates, since the
            // null-conditional chain stops at the first null.
            _viewModel.DefaultLocation = (await _locationService.GetLocationAsync(LocationRequest.Region))?.Coordinates?.ToPoint();
           
            _title = title;
        }

        public async Task ChangeLocationAsync()
        {
            // Starts from the view model's current location and falls back to a no-GPS lookup only
            // when none is set.
            Point location = _viewModel.Location ?? ((await _locationService.GetLocationAsync(LocationRequest.NoGPS))?.Coordinates?.ToPoint());

            // The picker opens in editing mode and gets starting coordinates only when a point
            // with a latitude is available; otherwise it gets null.
            Coordinate coordinate = await _navigationService.Navigate<ExactLocationPickerViewModel, ExactLocationPickerViewModel.Parameters, Coordinate>(new ExactLocationPickerViewModel.Parameters()
            {
                IsEditing = true,
                Title = _title,
                Coordinates = location != null && location.Latitude.HasValue ? new Coordinate()
                {
                    Latitude = location.Latitude.Value,
                    Longitude = location.Longitude.Value
                }
                : null,
                ZoomLevel = DefaultEmbbededMapZoomLevel,
                MapType = DefaulEmbbededMapType
            });

            // A null result keeps the existing location.
            if (coordinate != null)
            {
                _viewModel.Location = coordinate.ToPoint();
            }
        }
    }
}
