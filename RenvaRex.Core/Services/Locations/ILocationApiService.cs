/*
 * Asks the server for a location Point; the token has a default, so callers may leave it out.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Services.Locations;
public interface ILocationApiService
{
    Task<Point> GetLocationFromServerAsync(CancellationToken cancellationToken = default);
}
