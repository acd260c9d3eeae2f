/*
 * Contract that loads a body-of-water place profile from an id, its entity type and a coordinate,
 * all passed together.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.BodiesOfWater;

public interface IBodyOfWaterPlacesService
{
    Task<BodyOfWaterPlace> GetBodyOfWaterPlaceProfileAsync(string id, EntityType type, Coordinate coordinate, CancellationToken cancellationToken);
}
