using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.Locations;

/// <summary>
/// A place returned by the locations service (water, buoy, gauge...) or built for the user's
/// current position. LocationType is the raw site type number.
/// </summary>
public class Location : IReadonlyEntity, IReviewEnabledEntity
{
    public string Id { get; set; }
    public string Name { get; set; }
    public EntityType Type { get; set; }
    public int LocationType { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public string CoordiantesAsString { get; set; }
    public bool IsCurrentLocation { get; set; }
    public LocationInfo LocationInfo { get; set; }
    public float? Distance { get; set; }
    public ReviewSummary ReviewSummary { get; set; }

    public bool HasReviews => ReviewSummary?.HasReviews ?? false;

    AttributedText INameable.Name => Name;

    public MapSearchModel ToMapSearchModel() => new MapSearchModel
    {
        Id = Id,
        Title = Name,
        Type = Type,
        LocationInfo = LocationInfo,
        Distance = Distance,
        ReviewSummary = ReviewSummary
    };
}
