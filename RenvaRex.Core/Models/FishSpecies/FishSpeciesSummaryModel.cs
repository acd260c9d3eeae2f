using System.Collections.Generic;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.FishSpecies;

/// <summary>
/// A fish species as listed in searches, pickers and follow lists. SimilarSpecies holds the
/// suggestions the server sends with a single search hit.
/// </summary>
public class FishSpeciesSummaryModel : IFollowableEntity, IReviewEnabledEntity
{
    public string Id { get; set; }
    public string Title { get; set; }
    public Media Photo { get; set; }
    public bool IsSelected { get; set; }
    public bool IsFollowing { get; set; }
    public int FollowerCount { get; set; }
    public ReviewSummary ReviewSummary { get; set; }
    public IList<FishSpeciesSummaryModel> SimilarSpecies { get; set; }

    public EntityType Type => EntityType.FishSpecies;

    /// <summary>
    /// The title shown as the species name.
    /// </summary>
    public AttributedText Name => Title;

    public bool HasReviews => ReviewSummary?.HasReviews ?? false;
}
