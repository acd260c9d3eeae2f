/*
 * Vertical alignment for a toolbar section; Top is the default value.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public enum MapToolbarSectionAlignment
{
    Top,
    Center,
    Bottom
}
