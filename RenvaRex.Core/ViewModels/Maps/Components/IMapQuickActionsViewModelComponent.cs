/*
 * Builds left and right map toolbars through CreateToolbars and looks up the MapToolbarItem for a
 * MapQuickMenuOption.
 */
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IMapQuickActionsViewModelComponent
{
    IReadOnlyList<MapToolbarItem> LeftToolbarItems { get; }
    IReadOnlyList<MapToolbarItem> RightToolbarItems { get; }
    void CreateToolbars();
    MapToolbarItem ToolbarBy(MapQuickMenuOption option);
}
