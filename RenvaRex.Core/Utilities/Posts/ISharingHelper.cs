using System.Threading.Tasks;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.Utilities.Posts
{
    /// <summary>
    /// Shares a post: outside the app through the platform share sheet, or inside it as a post
    /// share.
    /// </summary>
    public interface ISharingHelper
    {
        Task SharePost(IPost post);

        Task SharePost(FeedItem feedItem);

        Task SharePost(PostBase postDetail);
    }
}
