namespace RenvaRex.Core.Models.Post;

/// <summary>
/// A fishing location as served by the location detail endpoint.
/// </summary>
public class LocationPost : FishingSpot
{
}
