/*
 * Hosts the waypoints component and drives its lifecycle. Prepare hands it the navigation
 * parameters and this screen's alive token, Initialize loads it, and a finishing ViewDestroy tears
 * it down. In picker mode, the component's selection callback closes the screen with the chosen
 * waypoint as the Result. If the screen goes away with its completion source still open, the
 * caller gets null.
 */
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Waypoints.Components;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Waypoints
{
    /// <summary>
    /// The waypoints list screen. The list itself lives in the waypoints component; in picker mode
    /// choosing a waypoint closes the screen with it, and leaving without choosing returns null.
    /// </summary>
    public class WaypointsListViewModel : BaseViewModel, IMvxViewModel<WaypointsListViewModel.Parameters, WaypointsListViewModel.Result>
    {
        /// <summary>
        /// Completed with the Result when the screen closes through the navigation service;
        /// ViewDestroy completes it with null if it is still pending then.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public IWaypointsViewModelComponent WaypointsViewModelComponent { get; }

        public WaypointsListViewModel(ICoreServices coreServices, IWaypointsViewModelComponent waypointsViewModelComponent)
            : base(coreServices)
        {
            WaypointsViewModelComponent = waypointsViewModelComponent;
            ViewName = "Waypoints";
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Waypoints";
        }

        public void Prepare(Parameters parameter)
        {
            // MvvmCross calls Prepare before Initialize, so the component has its parameters and
            // token before EnsureInitialized and LoadAsync run.
            WaypointsViewModelComponent.SetParameters(parameter);
            WaypointsViewModelComponent.SetMasterToken(AliveToken);

            if (parameter.Mode == WaypointsListMode.Picker)
            {
                // Picking a waypoint closes this screen, handing the caller a Result that holds
                // it.
                WaypointsViewModelComponent.OnItemSelectedOnSelectMode = waypoint => NavigationService.Close(this, new Result { Waypoint = waypoint });
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            WaypointsViewModelComponent.EnsureInitialized();
            await ExecuteProtected(() => WaypointsViewModelComponent.LoadAsync());
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Only a finishing view tears the component down; a view destroyed with viewFinishing
            // false keeps the component and the pending result.
            if (viewFinishing)
            {
                WaypointsViewModelComponent.Deinitialize();

                // Leaving without picking hands the caller no waypoint.
                if (CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted)
                {
                    CloseCompletionSource.TrySetResult(null);
                }
            }

            base.ViewDestroy(viewFinishing);
        }

        public class Parameters : WaypointsViewModelComponent.Parameters
        {
        }

        public class Result
        {
            public IReadonlyEntity Waypoint { get; set; }
        }
    }
}
