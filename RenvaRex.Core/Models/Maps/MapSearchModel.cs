using System.Collections.Generic;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// One map search result. Which of the optional fields are filled depends on Type (depth and
/// species for waypoints, catches count for waters, photo for species...).
/// </summary>
public class MapSearchModel : IReadonlyEntity, IReviewEnabledEntity
{
    public string Id { get; set; }
    public string Title { get; set; }
    public EntityType Type { get; set; }
    public LocationInfo LocationInfo { get; set; }
    public float? Distance { get; set; }
    public Media Photo { get; set; }
    public IList<IdDescriptionWithPhoto<string>> FishSpecies { get; set; }
    public string Depth { get; set; }
    public int? CatchesCount { get; set; }
    public ReviewSummary ReviewSummary { get; set; }

    /// <summary>
    /// The title shown as the entity name.
    /// </summary>
    public AttributedText Name => Title;

    public bool HasReviews => ReviewSummary?.HasReviews ?? false;

    public MapSearchModel ToMapSearchModel() => this;
}
