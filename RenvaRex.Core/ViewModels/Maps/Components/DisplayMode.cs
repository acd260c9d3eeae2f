/*
 * Four panel states from Expanded to Hidden; Expanded is the default value.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public enum DisplayMode
{
    Expanded,
    HalfExpanded,
    Collapsed,
    Hidden
}
