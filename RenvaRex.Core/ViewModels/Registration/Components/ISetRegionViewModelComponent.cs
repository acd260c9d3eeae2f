/*
 * Contract for a registration step that sets a region on a map. It holds a coordinate, a camera
 * and GPS status. It keeps a radius both as a float distance with min and max bounds and as an
 * integer progress value with its own maximum. Commands cover the current location and radius
 * changes. Initialize is asynchronous, and the View* methods and OnAppWillEnterForeground are
 * synchronous lifecycle hooks.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.NativeCores;
using RenvaRex.Core.Utilities;
using MvvmCross.Commands;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Registration.Components;

public interface ISetRegionViewModelComponent
{
    Coordinate Coordinate { get; set; }

    FACamera Camera { get; set; }

    LocationStatus GPSStatus { get; set; }

    float Distance { get; set; }

    float RadiusBarStepByInMeters { get; }

    string DistanceString { get; }

    float MaxDistance { get; set; }

    float MinDistance { get; set; }

    bool IsMyLocationAvailable { get; set; }

    int RadiusProgress { get; set; }

    int MaxRadiusProgress { get; }

    bool CanProceed { get; }

    ITMvxInteraction<FACamera> MoveMapInteraction { get; }

    IMvxCommand MyCurrentLocationCommand { get; }

    /// <summary>
    /// The command takes an int, which matches the integer RadiusProgress rather than the float
    /// Distance.
    /// </summary>
    IMvxCommand<int> RadiusChangedCommand { get; }

    Task Initialize();

    void ViewAppearing();

    void ViewAppeared();

    void ViewDisappearing();

    void ViewWillClose();

    Task MarketingTracking();

    void OnAppWillEnterForeground();
}
