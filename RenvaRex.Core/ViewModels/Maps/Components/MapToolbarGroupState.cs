/*
 * Four states for a map toolbar group; Collapsed is the default value.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public enum MapToolbarGroupState
{
    Collapsed,
    Normal,
    Expanded,
    AutoHiding
}
