namespace RenvaRex.Core.Models.Post.PostReport;

/// <summary>
/// Create or update body for a share.
/// </summary>
public class PostShareSubmitPayload : PostSubmitPayload
{
    public PostShareSubmitPayload(PostShare post) : base(post)
    {
    }
}
