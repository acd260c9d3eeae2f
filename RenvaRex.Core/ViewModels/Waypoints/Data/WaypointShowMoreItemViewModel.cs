using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Waypoints.Data;

/// <summary>
/// The toggle entry that expands or collapses the waypoint type list.
/// </summary>
public class WaypointShowMoreItemViewModel : MvxNotifyPropertyChanged, IWaypointSelectorItemMoreViewModel
{
    private bool _isShowingMore;

    public bool IsShowingMore
    {
        get => _isShowingMore;
        set => SetProperty(ref _isShowingMore, value);
    }
}
