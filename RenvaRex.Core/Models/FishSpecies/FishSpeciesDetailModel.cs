/*
 * Holds one fish species' profile for review-enabled screens; its entity type is fixed to
 * FishSpecies and whether it has reviews comes from the attached review summary.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.FishSpecies;

/// <summary>
/// Profile of one fish species.
/// </summary>
public class FishSpeciesDetailModel : IReviewEnabledEntity
{
    public string Id { get; set; }
    public string Name { get; set; }
    public Media CoverPhotoMedia { get; set; }
    public ReviewSummary ReviewSummary { get; set; }

    public EntityType Type => EntityType.FishSpecies;
    /// <summary>
    /// False when no review summary has been loaded.
    /// </summary>
    public bool HasReviews => ReviewSummary?.HasReviews ?? false;

    AttributedText INameable.Name => Name;
}
