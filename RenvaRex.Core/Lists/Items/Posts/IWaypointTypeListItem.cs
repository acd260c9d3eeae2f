/*
 * Describes a list item that carries a WaypointType value.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.Lists.Items.Posts;
public interface IWaypointTypeListItem : IListItem
{
	WaypointType WaypointType { get; }
}
