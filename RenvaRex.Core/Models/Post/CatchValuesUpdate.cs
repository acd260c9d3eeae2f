using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Models.Post;

/// <summary>
/// A partial update of a catch: only the fields that are set are changed.
/// </summary>
public class CatchValuesUpdate
{
    public Optional<double?> Length { get; set; }
    public Optional<double?> Weight { get; set; }
    public Optional<int?> FishingTechnique { get; set; }
    public Optional<IdDescription<string>> BodyOfWater { get; set; }
    public Optional<IdDescription<string>> FishSpecies { get; set; }
    public Optional<IList<IdDescription<string>>> UsedTackleGear { get; set; }
}
