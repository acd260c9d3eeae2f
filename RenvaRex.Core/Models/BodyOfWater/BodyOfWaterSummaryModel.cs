using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.BodyOfWater;

/// <summary>
/// A body of water as listed in searches, nearby and follow lists, and as the geocoding result.
/// </summary>
public class BodyOfWaterSummaryModel : IFollowableEntity, IReviewEnabledEntity
{
    public string Id { get; set; }
    public string WaterName { get; set; }
    /// <summary>
    /// Other names of the water, as one text; the geocoding result fills it.
    /// </summary>
    public string AltNames { get; set; }
    public bool IsFollowing { get; set; }
    public int FollowerCount { get; set; }
    public ReviewSummary ReviewSummary { get; set; }

    public EntityType Type => EntityType.BodyOfWater;

    /// <summary>
    /// The water name shown as the entity name.
    /// </summary>
    public AttributedText Name => WaterName;

    public bool HasReviews => ReviewSummary?.HasReviews ?? false;

    /// <summary>
    /// The water as a location, the form the water detail screen is opened with.
    /// </summary>
    public Location ToLocation() => new Location
    {
        Id = Id,
        Name = WaterName,
        Type = EntityType.BodyOfWater,
        ReviewSummary = ReviewSummary
    };
}
