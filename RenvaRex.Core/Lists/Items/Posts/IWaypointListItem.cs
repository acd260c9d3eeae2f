/*
 * Describes a waypoint list item that combines a waypoint type, a name, two lines of text, an
 * entity identity and a context menu command. It adds an optional third line, the type's name and
 * icon, optional tags and a privacy flag.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.Groups.Utils;


namespace RenvaRex.Core.Lists.Items.Posts;
public interface IWaypointListItem : IListItem, IWaypointTypeListItem, INamedListItem, ITwoLinesListItem, IIdentifiableEntityType, IContextMenuListItem
{
	string? ThirdLine { get; }
	string? WaypointTypeName { get; }
	Media? WaypointTypeIcon { get; }
	IReadOnlyList<TagListItem>? Tags { get; }
	bool IsPrivate { get; }
}
