using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;

namespace RenvaRex.Core.Services.WebApi;

/// <summary>
/// Anglers who liked a post.
/// </summary>
public interface ILikeService
{
    Task<(IList<AnglerSummaryModel>, string)> GetPostLikes(string postId, EntityType postType, int numberOfItems, string token, CancellationToken cancellationToken);
}
