/*
 * Create, update and delete operations for MapMode items, plus SortMapModes, which takes the new
 * order as a sequence of strings, the same type DeleteMapMode uses for an id.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Services.Maps;

public interface IMapModesService
{
    Task<IEnumerable<MapMode>> GetMapModes(CancellationToken cancellationToken);

    Task SortMapModes(IEnumerable<string> mapModes, CancellationToken cancellationToken);

    Task CreateMapMode(MapMode mapMode, CancellationToken cancellationToken);

    Task UpdateMapMode(MapMode mapMode, CancellationToken cancellationToken);

    Task DeleteMapMode(string id, CancellationToken cancellationToken);
}
