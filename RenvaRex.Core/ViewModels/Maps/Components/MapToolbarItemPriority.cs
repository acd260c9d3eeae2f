/*
 * Visibility priority for a toolbar item; AlwaysVisible is the default value.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public enum MapToolbarItemPriority
{
    AlwaysVisible,
    CollapseIfNeeded,
    HideIfNeeded,
    ShowIfExpanded
}
