/*
 * Fetches one advertisement post by its id, returned as a GenericPost.
 */
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.Services.WebApi;

/// <summary>
/// Advertisement posts.
/// </summary>
public interface IAdvertisementService
{
    Task<GenericPost> GetAdvertisementDetail(string id, CancellationToken cancellationToken);
}
