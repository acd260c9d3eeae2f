/*
 * Describes a named tackle gear list item with a photo, category id, product group and
 * manufacturer.
 */
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.Lists.Items.Gears;
public interface ITackleGearListItem : IListItem, INamedListItem, IImageItem
{
	string? ProductGroupName { get; }
	string? ManufacturerName { get; }
	int CategoryId { get; }
}
