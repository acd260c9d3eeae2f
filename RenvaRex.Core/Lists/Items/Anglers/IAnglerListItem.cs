/*
 * Describes a named angler list item with a photo and an optional subtitle.
 */
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.Lists.Items.Anglers;
public interface IAnglerListItem : IListItem, INamedListItem, IImageItem
{
	string? Subtitle { get; }
}
