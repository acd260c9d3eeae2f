/*
 * Profile of a body of water that reports its entity type and review state as a review-enabled
 * entity.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.BodyOfWater;

/// <summary>
/// Profile of one body of water.
/// </summary>
public class BodyOfWaterDetailModel : IReviewEnabledEntity
{
    public string Id { get; set; }
    public string Name { get; set; }
    public LocationInfo LocationInfo { get; set; }
    public Media MapImage { get; set; }
    public ReviewSummary ReviewSummary { get; set; }

    /// <summary>
    /// Fixed, since this model only describes a body of water.
    /// </summary>
    public EntityType Type => EntityType.BodyOfWater;
    /// <summary>
    /// False when ReviewSummary is null, so callers need no null check.
    /// </summary>
    public bool HasReviews => ReviewSummary?.HasReviews ?? false;

    AttributedText INameable.Name => Name;
}
