/*
 * Holds one pickable waypoint type for the selector, with its id, name and photo; IsSelected goes
 * through SetProperty, so bound views hear when selection changes.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Waypoints.Data;

/// <summary>
/// A waypoint type the user can pick.
/// </summary>
public class WaypointTypeItemViewModel : MvxNotifyPropertyChanged, IWaypointSelectorItemTypeViewModel
{
    private bool _isSelected;

    public WaypointType Id { get; set; }
    public string Name { get; set; }
    public Media Photo { get; set; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }
}
