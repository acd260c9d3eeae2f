/*
 * Attaches detail and context-menu commands to waypoint and waypoint-import list items, built from
 * the optional callbacks in an actions bag; each overload sets both commands on the item and
 * returns that same item, so it can be chained.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.ViewModels.Galleries.Data;

namespace RenvaRex.Core.ViewModels.Waypoints.Components;

public static class WaypointsListBuilderExtensions
{
    internal static WaypointListItem WithActions(this WaypointListItem item, IWaypointsListBuilder.ActionsBag actionsBag)
    {
        // The command ignores its own argument and passes the captured item to the callback; a
        // missing callback yields a null command, which overwrites any command set earlier.
        var showContextMenu = actionsBag.ShowContextMenu != null ? new FAMvxCommand<IListItem>(_ => actionsBag.ShowContextMenu!(item)) : null;
        var showDetails = actionsBag.ShowDetails != null ? new FAMvxCommand<IListItem>(_ => actionsBag.ShowDetails!(item)) : null;
        item.ShowDetailsCommand = showDetails;
        item.ShowContextMenuCommand = showContextMenu;
        return item;
    }

    internal static WaypointImportListItem WithActions(this WaypointImportListItem item, IWaypointsListBuilder.ActionsBag actionsBag)
    {
        var showContextMenu = actionsBag.ShowContextMenu != null ? new FAMvxCommand<IListItem>(_ => actionsBag.ShowContextMenu!(item)) : null;
        var showDetails = actionsBag.ShowDetails != null ? new FAMvxCommand<IListItem>(_ => actionsBag.ShowDetails!(item)) : null;
        item.ShowDetailsCommand = showDetails;
        item.ShowContextMenuCommand = showContextMenu;
        return item;
    }
}
