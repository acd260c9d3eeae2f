/*
 * Prepare sets the title, the centre and an optional radius. The radius goes through the Distance
 * setter, so it is clamped. Initialize fetches the device location whenever no centre was given,
 * stores it and asks the view to move the map there. Done closes with a Result only once a centre
 * exists. If the view finishes while CloseCompletionSource is still pending, ViewDestroy completes
 * it with null.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.GeoLocation.Components;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.GeoLocation
{
    /// <summary>
    /// Picks a region: a centre, moved by panning the map, and a radius in metres, set with a
    /// stepped slider between MinDistance and MaxDistance. Done returns both; leaving without
    /// Done returns null.
    /// </summary>
    public class RadiusLocationPickerViewModel : BaseViewModel, IMvxViewModel<RadiusLocationPickerViewModel.Parameters, RadiusLocationPickerViewModel.Result>
    {
        private readonly ILocationService _locationService;
        private Coordinate _coordinates;
        private float _distance;

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        /// <summary>
        /// All three values are in metres. With a 1000 m step, the slider from 1000 to 300000 has
        /// 299 steps.
        /// </summary>
        public float RadiusBarStepByInMeters { get; private set; } = 1000;
        public float MinDistance { get; private set; } = 1000;
        public float MaxDistance { get; private set; } = 300000;

        public IMapTypeViewModelComponent MapTypeViewModelComponent { get; }
        public ITMvxInteraction<Coordinate> MoveMapInteraction { get; }

        public Coordinate Coordinates
        {
            get => _coordinates;
            set => SetProperty(ref _coordinates, value);
        }

        /// <summary>
        /// The radius in metres, kept within MinDistance and MaxDistance.
        /// </summary>
        public float Distance
        {
            get => _distance;
            // Every set is clamped before SetProperty. For example, 500 becomes 1000 and 450000
            // becomes 300000, each in metres.
            set => SetProperty(ref _distance, Math.Clamp(value, MinDistance, MaxDistance));
        }

        public IMvxAsyncCommand DoneCommand { get; }
        public IMvxAsyncCommand CurrentLocationCommand { get; }

        public RadiusLocationPickerViewModel(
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

            ViewName = "Region";
            // Written to the field directly, so the starting radius of 1000 m raises no change
            // notification.
            _distance = MinDistance;
        }

        public void Prepare(Parameters parameter)
        {
            if (parameter == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(parameter.Title))
            {
                ViewName = parameter.Title;
            }

            Coordinates = parameter.Coordinates;
            // Without a Distance the radius stays at MinDistance, and a given one is clamped by
            // the property.
            if (parameter.Distance.HasValue)
            {
                Distance = parameter.Distance.Value;
            }
        }

        /// <summary>
        /// With no centre given, the region starts at the device's location.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            // Unlike the exact picker, this does not depend on an editing mode: any missing centre
            // triggers the lookup.
            if (Coordinates == null)
            {
                await ExecuteProtected(MoveToCurrentLocationAsync);
            }
        }

        private async Task MoveToCurrentLocationAsync()
        {
            var response = await _locationService.GetLocationAsync(LocationRequest.NoRegion, AliveToken);
            if (response?.Coordinates == null)
            {
                // On a failed lookup the centre stays null, and Done will do nothing until the map
                // supplies one.
                return;
            }

            Coordinates = response.Coordinates;
            MoveMapInteraction.Raise(response.Coordinates);
        }

        private Task DoneAsync()
            => ExecuteProtected(async () =>
            {
                // With no centre, Done returns without closing, so the screen stays open.
                if (Coordinates == null)
                {
                    return;
                }

                // Result holds the current centre and the already clamped radius.
                await NavigationService.Close(this, new Result { Coordinates = Coordinates, Distance = Distance });
            });

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted)
            {
                // Leaving without Done completes the caller's wait with null.
                CloseCompletionSource.TrySetResult(null);
            }

            // Called last, after the close source is handled.
            base.ViewDestroy(viewFinishing);
        }

        public class Parameters
        {
            public string Title { get; set; }
            public Coordinate Coordinates { get; set; }
            public float? Distance { get; set; }
        }

        public class Result
        {
            public Coordinate Coordinates { get; set; }
            public float Distance { get; set; }
        }
    }
}
