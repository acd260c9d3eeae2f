/*
 * Selector item that additionally reports whether its show-more state is on.
 */
namespace RenvaRex.Core.ViewModels.Waypoints.Data;

public interface IWaypointSelectorItemMoreViewModel : IWaypointSelectorItemViewModel
{
    bool IsShowingMore { get; }
}
