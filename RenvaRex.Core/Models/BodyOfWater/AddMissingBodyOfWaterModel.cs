using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Models.BodyOfWater;

/// <summary>
/// A body of water the user reports as missing, sent to the admin log.
/// </summary>
public class AddMissingBodyOfWaterModel
{
    public string Id { get; set; }
    public string WaterName { get; set; }
    public string AlternateName { get; set; }
    public Point Location { get; set; }
    public string UserNotes { get; set; }
    public LandAccessType LandAccessType { get; set; }
}
