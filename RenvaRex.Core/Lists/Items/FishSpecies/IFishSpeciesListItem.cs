/*
 * Describes a fish species list item with a name, photo, id and optional subtitle.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Lists.Items.FishSpecies;
public interface IFishSpeciesListItem : IListItem, INamedListItem, IImageItem, IId
{
	string? FishSubtitle { get; }
}
