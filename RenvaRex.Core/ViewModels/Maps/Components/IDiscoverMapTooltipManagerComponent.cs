/*
 * Manages map tooltips through show and hide interactions carrying a
 * DiscoverMapTooltipManagerComponent.Tooltips value. PreventTooltips and AllowTooltips switch
 * tooltips off and on, and toolbar visibility changes are reported as lists of item ids.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IDiscoverMapTooltipManagerComponent
{
    ITMvxInteraction<DiscoverMapTooltipManagerComponent.Tooltips> ShowTooltipInteraction { get; }
    ITMvxInteraction<DiscoverMapTooltipManagerComponent.Tooltips> HideTooltipInteraction { get; }
    void ShowTooltipIfPossible();
    void PreventTooltips();
    void AllowTooltips();
    void ToolbarItemsBecomeVisible(IReadOnlyList<string> ids);
    void ToolbarItemsBecomeInvisible(IReadOnlyList<string> ids);
    void ShowTooltipIfNeededWithDelay();
}
