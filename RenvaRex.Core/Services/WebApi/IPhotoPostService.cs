/*
 * Fetches one photo post wrapped in a JResponse, and deletes a post by its basic post id.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.Services.WebApi;

/// <summary>
/// Photo posts.
/// </summary>
public interface IPhotoPostService
{
    Task<JResponse<PhotoPost>> GetPhotoPostAsync(string postPhotoId, CancellationToken cancellationToken);

    Task<bool> DeleteAsync(string basicPostId, CancellationToken cancellationToken);
}
