/*
 * Category list item with a nullable MapModeCategory id, a display name and a selection flag,
 * using plain properties without change notification.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class MapModeCategoryItemViewModel : IListItem, INamedListItem, IIsSelectedListItem
{
	public MapModeCategory? Id { get; set; }

	public AttributedText Name { get; set; }

	public bool IsSelected { get; set; }
}
