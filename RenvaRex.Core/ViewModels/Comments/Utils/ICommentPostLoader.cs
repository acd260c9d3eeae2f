/*
 * Declares how a comment screen fetches the post its thread belongs to. GetPostDetails is the only
 * method that takes the post's EntityType, while each of the other five fetches one kind of post.
 * All of them return the common PostBase and take a CancellationToken.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

/// <summary>
/// Loads the post a comment thread belongs to, by post type.
/// </summary>
public interface ICommentPostLoader
{
    Task<PostBase> GetPostDetails(string postId, EntityType postType, CancellationToken cancellationToken);
    Task<PostBase> GetCatchDetails(string postId, CancellationToken cancellationToken);
    Task<PostBase> GetLocationDetail(string postId, CancellationToken cancellationToken);
    Task<PostBase> GetReportDetail(string postId, CancellationToken cancellationToken);
    Task<PostBase> GetPhotoPostDetail(string postId, CancellationToken cancellationToken);
    Task<PostBase> GetAdvertisementDetail(string postId, CancellationToken cancellationToken);
}
