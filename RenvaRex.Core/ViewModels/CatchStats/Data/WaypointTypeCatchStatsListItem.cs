/*
 * A catch stats row for a waypoint type, exposing that type for waypoint-type rows.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Posts;
using RenvaRex.Core.Models.CatchStats;

namespace RenvaRex.Core.ViewModels.CatchStats.Data;

public class WaypointTypeCatchStatsListItem : CatchStatsListItem, IWaypointTypeListItem
{
    public WaypointTypeCatchStatsListItem(WaypointCatchStatsModel model) : base(model)
    {
        // A missing model type falls back to the enum's default value.
        WaypointType = model.Type ?? default;
    }

    public WaypointType WaypointType { get; }
}
