/*
 * Fetches one posted location wrapped in a JResponse, and deletes a post by its basic post id,
 * returning a bool.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.Services.WebApi;

/// <summary>
/// Posted fishing locations.
/// </summary>
public interface IPostedLocationsService
{
    Task<JResponse<LocationPost>> GetLocationDetail(string id, CancellationToken cancellationToken);

    Task<bool> DeleteAsync(string basicPostId, CancellationToken cancellationToken);
}
