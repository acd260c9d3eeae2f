/*
 * Gives an entity a single Media, named Photo.
 */
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Locations;

public interface ISingleMediaEntity
{
    Media Photo { get; }
}
