/*
 * List item that pairs a MapModeAvatars id with its Media image and a selection flag, using plain
 * properties without change notification.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class MapModeAvatarImageItemViewModel : IListItem, IIsSelectedListItem
{
	public MapModeAvatars Id { get; set; }

	public Media Image { get; set; }

	public bool IsSelected { get; set; }
}
