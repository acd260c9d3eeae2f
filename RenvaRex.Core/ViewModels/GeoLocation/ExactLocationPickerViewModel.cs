/*
 * Prepare copies the parameters into bindable properties and may override the starting type of the
 * map type component. With a null parameter, everything keeps its defaults and the screen is not
 * editing. Coordinates has a public setter so the view can write the point as the map moves.
 * MoveToCurrentLocationAsync sets Coordinates first and then asks the view to move the map through
 * MoveMapInteraction. The caller's result comes either from NavigationService.Close in DoneAsync
 * or, when the view finishes without it, from CloseCompletionSource in ViewDestroy.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.GeoLocation.Components;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.GeoLocation
{
    /// <summary>
    /// Shows one point on a map. When editing, the user moves the map under the marker and Done
    /// returns the point; otherwise the map only shows where something is. Leaving without Done
    /// returns null.
    /// </summary>
    public class ExactLocationPickerViewModel : BaseViewModel, IMvxViewModel<ExactLocationPickerViewModel.Parameters, Coordinate>
    {
        private readonly ILocationService _locationService;
        private Coordinate _coordinates;
        private bool _isEditing;
        private string _markerIcon;
        private float? _zoomLevel;

        /// <summary>
        /// Set from outside the class; ViewDestroy completes it with null if it is still pending
        /// when the view finishes.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public IMapTypeViewModelComponent MapTypeViewModelComponent { get; }
        public ITMvxInteraction<Coordinate> MoveMapInteraction { get; }

        public Coordinate Coordinates
        {
            get => _coordinates;
            set => SetProperty(ref _coordinates, value);
        }

        public bool IsEditing
        {
            get => _isEditing;
            private set => SetProperty(ref _isEditing, value);
        }

        public string MarkerIcon
        {
            get => _markerIcon;
            private set => SetProperty(ref _markerIcon, value);
        }

        public float? ZoomLevel
        {
            get => _zoomLevel;
            private set => SetProperty(ref _zoomLevel, value);
        }

        public IMvxAsyncCommand DoneCommand { get; }
        public IMvxAsyncCommand CurrentLocationCommand { get; }

        public ExactLocationPickerViewModel(
            ICoreServices coreServices,
            IMapTypeViewModelComponent mapTypeViewModelComponent,
            ILocationService locationService,
            IMvxHelper mvxHelper)
            : base(coreServices)
        {
            MapTypeViewModelComponent = mapTypeViewModelComponent;
            _locationService = locationService;
            MoveMapInteraction = mvxHelper.CreateInteraction<Coordinate>();

            DoneCommand = new FAMvxAsyncCommand(DoneAsync);
            CurrentLocationCommand = new FAMvxAsyncCommand(MoveToCurrentLocationAsync);

            // Default title, replaced in Prepare only by a non-empty Title.
            ViewName = "Location";
        }

        public void Prepare(Parameters parameter)
        {
            // A null parameter leaves IsEditing false, so Initialize fetches no location and Done
            // returns null.
            if (parameter == null)
            {
                return;
            }

            Coordinates = parameter.Coordinates;
            IsEditing = parameter.IsEditing;
            MarkerIcon = parameter.MarkerIcon;
            ZoomLevel = parameter.ZoomLevel;
            if (!string.IsNullOrEmpty(parameter.Title))
            {
                ViewName = parameter.Title;
            }

            // Without a MapType, the component keeps its own starting type.
            if (parameter.MapType.HasValue)
            {
                MapTypeViewModelComponent.MapType = parameter.MapType.Value;
            }
        }

        /// <summary>
        /// When editing starts with no point, the map starts at the device's location.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            // In view-only mode a missing point stays missing, and no location is fetched.
            if (IsEditing && Coordinates == null)
            {
                await ExecuteProtected(MoveToCurrentLocationAsync);
            }
        }

        private async Task MoveToCurrentLocationAsync()
        {
            var response = await _locationService.GetLocationAsync(LocationRequest.NoRegion, AliveToken);
            // A failed or empty lookup returns early and leaves both the point and the map where
            // they were.
            if (response?.Coordinates == null)
            {
                return;
            }

            // The point is stored before the map is moved, so Done returns the fetched point even
            // if the view never reports a map move.
            Coordinates = response.Coordinates;
            MoveMapInteraction.Raise(response.Coordinates);
        }

        private Task DoneAsync()
            => ExecuteProtected(async () =>
            {
                // In view-only mode Done closes with null even though a point is shown.
                await NavigationService.Close(this, IsEditing ? Coordinates : null);
            });

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Leaving without Done hands the caller no point.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted)
            {
                CloseCompletionSource.TrySetResult(null);
            }

            // Runs after the close source is handled, whether or not the view is finishing.
            base.ViewDestroy(viewFinishing);
        }

        public class Parameters
        {
            public Coordinate Coordinates { get; set; }
            public bool IsEditing { get; set; }
            public string MarkerIcon { get; set; }
            public string Title { get; set; }
            public float? ZoomLevel { get; set; }
            public MapType? MapType { get; set; }
        }
    }
}
