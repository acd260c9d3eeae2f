/*
 * Requests location authorization when needed; leaving out the argument passes
 * RequestAuthorization.NotRequested.
 */
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Locations;
public interface ILocationAuthorizationService
{
    Task AuthorizeIfNeededAsync(RequestAuthorization when = RequestAuthorization.NotRequested);
}
