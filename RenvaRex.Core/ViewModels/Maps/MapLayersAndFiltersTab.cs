/*
 * Three tabs of the map layers and filters view; Layers is the default value.
 */
namespace RenvaRex.Core.ViewModels.Maps;

public enum MapLayersAndFiltersTab
{
    Layers,
    Pins,
    Filters
}
