/*
 * Gives an entity a read-only, indexable list of its Media items.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Locations;

public interface IMultipleMediaEntity
{
    IReadOnlyList<Media> Medias { get; }
}
