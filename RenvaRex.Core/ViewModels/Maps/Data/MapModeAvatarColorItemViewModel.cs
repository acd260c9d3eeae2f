/*
 * List item that pairs a MapModeAvatarColors id with its FAColor and a selection flag, using plain
 * properties without change notification.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class MapModeAvatarColorItemViewModel : IListItem, IIsSelectedListItem
{
	public MapModeAvatarColors Id { get; set; }

	public FAColor Color { get; set; }

	public bool IsSelected { get; set; }
}
