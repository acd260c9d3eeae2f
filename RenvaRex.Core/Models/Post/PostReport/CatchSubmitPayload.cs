namespace RenvaRex.Core.Models.Post.PostReport;

/// <summary>
/// Create or update body for a catch.
/// </summary>
public class CatchSubmitPayload : PostSubmitPayload
{
    public CatchSubmitPayload(Catch post) : base(post)
    {
    }
}
