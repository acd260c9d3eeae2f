using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.BodyOfWater;

/// <summary>
/// A place on a body of water, such as an access point or an underwater structure; Type tells
/// which.
/// </summary>
public class BodyOfWaterPlace : IReviewEnabledEntity
{
    public string Id { get; set; }
    public EntityType Type { get; set; }
    public string Name { get; set; }
    public LocationInfo LocationInfo { get; set; }
    public Media MapImage { get; set; }
    public ReviewSummary ReviewSummary { get; set; }

    public bool HasReviews => ReviewSummary?.HasReviews ?? false;

    AttributedText INameable.Name => Name;
}
