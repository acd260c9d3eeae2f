/*
 * Contract for a waypoint-type picker. It exposes the selectable items, a nullable selected type
 * and a command that receives the picked item.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.ViewModels.Waypoints.Data;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Waypoints.Components;

public interface IWaypointTypeSelectorViewModelComponent
{
    FAObservableCollection<IWaypointSelectorItemViewModel> Items { get; }
    WaypointType? SelectedWaypointType { get; }
    IMvxCommand<IWaypointSelectorItemViewModel> ItemSelectedCommand { get; }

    /// <summary>
    /// Takes an optional starting selection. Null means no type is preselected.
    /// </summary>
    void Initialize(WaypointType? waypointTypeSelected);
    void AddRecentlyUsed(WaypointType waypointType);
}
