/*
 * A view showing one MapToolbarItem, populated by calling Fill.
 */
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IMapToolbarItemView
{
    MapToolbarItem ToolbarItem { get; }

    void Fill();
}
