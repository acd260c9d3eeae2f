using RenvaRex.Core.Models.Post.PostReport;

namespace RenvaRex.Core.Models.Post.GenericPosts;

/// <summary>
/// Create or update body for a photo post.
/// </summary>
public class GenericPostSubmitPayload : PostSubmitPayload
{
    public GenericPostSubmitPayload(PhotoPost post) : base(post)
    {
    }
}
