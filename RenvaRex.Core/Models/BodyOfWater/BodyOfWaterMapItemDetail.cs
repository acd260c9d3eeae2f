using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Models.BodyOfWater;

/// <summary>
/// A body of water as a map item detail, returned by the bounding box search.
/// </summary>
public class BodyOfWaterMapItemDetail : MapItemDetail
{
}
