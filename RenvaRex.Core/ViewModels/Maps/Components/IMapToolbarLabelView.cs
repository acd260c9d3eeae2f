/*
 * Adds SetVisibility, taking a show flag, a delay and an optional duration that defaults to null.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IMapToolbarLabelView : IMapToolbarItemView
{
    void SetVisibility(bool show, TimeSpan delay, TimeSpan? duration = null);
}
