/*
 * Gives an entity a LocationInfo and an optional float Distance, which may be null.
 */
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Models.Locations;

public interface ILocationEntity
{
    LocationInfo LocationInfo { get; }
    float? Distance { get; }
}
