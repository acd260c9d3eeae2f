namespace RenvaRex.Core.Models.Post.PostReport;

/// <summary>
/// Create or update body for a fishing spot.
/// </summary>
public class FishingSpotSubmitPayload : PostSubmitPayload
{
    public FishingSpotSubmitPayload(FishingSpot post) : base(post)
    {
    }
}
